/*
 * Declares the serializable settings of the retained earnings query and routes its QBXML
 * generation to GetAccountQuery, so the query's standard request is the Equity account query.
 * Report and timing values are data members, while the static SyncYears sets the start of the
 * journal date range.
 */
namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Xml.Linq;
	using System.Xml.XPath;

	using MelreNex.CyleBex.Shared.Enumeration;
	using MelreNex.CyleBex.Shared.Reporting;

	using DormeRa.SyncClient.ExternalConnections;
	using DormeRa.SyncClient.QuickBooks;
	using DormeRa.SyncService.Shared.Quickbooks.Utility;
	using DormeRa.SyncService.Shared.Utility;

	/// <summary>
	/// QuickBooks query to fetch the account that has the 
	/// SpecialAccountType of RetainedEarnings.
	/// </summary>
	[DataContract]
	public partial class RetainedEarningsQuery : QuickbooksQuery
	{
		private Queue<Qbxml> _qbxmls;

		public override bool ProcessByScheduler
		{
			get
			{
				return true;
			}
		}



		[DataMember(Order = 1)]
		public string QBXMLReportBasis { get; set; }
		[DataMember(Order = 2)]
		public string QBXMLAmountColumn { get; set; }

		/// <summary>
		/// Not a data member, so the result document is not serialized with the query;
		/// GetRetainedEarnings returns it.
		/// </summary>
		private XDocument finalRetEarnings;

		[DataMember(Order = 3)]
		public IList<TimeSpan> QuickbooksTimes { get; set; }
		[DataMember(Order=4)]
		public IList<string> QuickbooksTimesInfo { get; set;}
		[DataMember(Order = 5)]
		public DateTime StartReportDate { get; set; }
		[DataMember(Order =6)]
		public Month WeeklyFiscalStartMonth { get; set; }
		[DataMember(Order =7)]
		public DayOfWeek? WeeklyStartDate { get; set; }
		[DataMember(Order =8)]
		public DateTime? WeeklyReportDate { get; set; }
		[DataMember(Order =9)]
		public bool IsCanadianFile { get; set; }

		/// <summary>
		/// Static, so one value is shared by every instance and is not part of the data contract;
		/// GetJournalQuery reads it to set the start year.
		/// </summary>
		private static int syncYears=3;
		public static int SyncYears { get => syncYears; set => syncYears = value; }

		public override string GetDetailsAfterSync() => "Finished.";

		protected override Qbxml GetQbxml() => GetAccountQuery();
	}
}
