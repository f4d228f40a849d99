namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Xml.Linq;

	using MelreNex.CyleBex.Shared.Reporting;
	using DormeRa.SyncService.Shared.Quickbooks.Utility;

	/// <summary>
	/// Fetches every account of a type valid for QuickBooks, including inactive ones.
	/// </summary>
	[DataContract]
	public class AccountQuery : QuickbooksQuery
	{
		public override bool ProcessByScheduler => true;

		[DataMember(Order = 1)]
		public bool IsCanadianFile { get; set; }

		/// <summary>
		/// Gets the QBXML doc for the Account QBXML Query
		/// </summary>
		/// <returns>QBXML</returns>
		protected override Qbxml GetQbxml()
		{
			var accountType = MelreNex.CyleBex.Shared.Enumeration.Enumeration.GetAll<AccountType>()
				.Where(x => x.ValidForQuickbooks)
				.Select(x => new XElement("AccountType", x.QbxmlName)).ToArray();
			var includeElements = new[]
		    {
		      new XElement("IncludeRetElement", "ListID"),
		      new XElement("IncludeRetElement", "Name"),
		      new XElement("IncludeRetElement", "ParentRef"),
		      new XElement("IncludeRetElement", "SpecialAccountType"),
		      new XElement("IncludeRetElement", "AccountType"),
		      new XElement("IncludeRetElement", "CashFlowClassification"),
		      new XElement("IncludeRetElement", "TimeCreated"),
		      new XElement("IncludeRetElement", "TimeModified"),
		      new XElement("IncludeRetElement", "AccountNumber"),
		      new XElement("IncludeRetElement","IsActive")
		    };

			var accountQueryRq = new XElement("AccountQueryRq",
				new XElement("ActiveStatus", "All"),
				accountType,
				includeElements
			);
			var qbxml = new Qbxml(new List<XElement> { accountQueryRq });
			// Canadian files get a second request without SpecialAccountType; the response then
			// holds two AccountQueryRs blocks that must be merged by ListID.
			if (IsCanadianFile)
			{
				var canadianQuery = new XElement("AccountQueryRq",
					new XElement("ActiveStatus", "All"),
					accountType,
					includeElements.Where(x=>!string.Equals(x.Name.LocalName, "SpecialAccountType", System.StringComparison.Ordinal))
				);
				qbxml.Add(canadianQuery);
			}
			return qbxml;
		}
		/// <summary>
		/// use to display details of this query before it has finished syncing
		/// </summary>
		/// <returns>The details before sync.</returns>
		public override string GetDetailsBeforeSync()
		{
			// The text shown before syncing tells which of the two request shapes is being sent.
			if (!IsCanadianFile)
			{
				return "Performing standard account query";
			}
			return "Performing Canadian QBSDK work around query";
		}

		/// <summary>
		/// Returns the results of the query for data that cannot be stored in the table
		/// </summary>
		/// <returns>Details of the query's results</returns>
		public override string GetDetailsAfterSync() => "Finished";
	}
}
