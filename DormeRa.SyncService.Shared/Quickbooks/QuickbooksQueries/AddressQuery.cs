/*
 * Builds a single CompanyQueryRq that asks QuickBooks for the company's Address and LegalAddress
 * only, and reports a fixed completion message after sync.
 */
namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Xml.Linq;

	using DormeRa.SyncService.Shared.Quickbooks.Utility;

	[DataContract]
	public class AddressQuery : QuickbooksQuery
	{
		public override bool ProcessByScheduler => true;

		protected override Qbxml GetQbxml()
		{
			// IncludeRetElement entries limit the company response to these two fields, so no
			// other company fields come back.
			var includeRetElements = new List<XElement>
			{
				new XElement("IncludeRetElement", "Address"),
				new XElement("IncludeRetElement", "LegalAddress")
			};

			return new Qbxml(new List<XElement> {new XElement("CompanyQueryRq", includeRetElements.ToArray())});
		}

		public override string GetDetailsAfterSync() => "Address info complete";
	}
}
