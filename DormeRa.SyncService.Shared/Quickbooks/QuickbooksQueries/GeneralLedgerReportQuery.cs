/*
 * Pulls general ledger detail reports from the company file, one request per account type per
 * period, and forwards each raw response to a parse connector tagged with the file GUID,
 * FileHistoryId and fileId. ProcessGL first asks the connector to start a sync and stops if it
 * declines. It then walks the profit and loss types over each past fiscal year, then over the
 * current partial year, then the balance sheet types once over the whole span. The package methods
 * are iterators, so each request runs just before its package is sent.
 */
using CyleBex.GeneralLedgerSDK.Connectors;
using NLog;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncService.Shared.Quickbooks.Utility;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Linq;
using static CyleBex.GeneralLedgerSDK.Connectors.QBDParseConnector;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
    [DataContract]
    public class GeneralLedgerReportQuery : QuickbooksQuery
    {
        #region Privates
        private Queue<Qbxml> _queue;
        #endregion

        #region Publics
        public override bool ProcessByScheduler => false;

        [DataMember(Order = 1)]
        public string QBXMLReportBasis { get; set; }

        [DataMember(Order = 2)]
        public IList<TimeSpan> QuickbooksTimes { get; set; }

        [DataMember(Order = 3)]
        public IList<string> QuickbooksTimesInfo { get; set; }

        /// <summary>
        /// Only the Month is read, as the first month of the fiscal year; its year and day are
        /// ignored.
        /// </summary>
        [DataMember(Order = 4)]
        public DateTime StartReportDate { get; set; }

        [DataMember(Order = 5)]
        public bool SyncFullGL { get; set; }

        /// <summary>
        /// Stays null until ProcessGL runs, in which case GetDetailsAfterSync falls back to its
        /// default text.
        /// </summary>
        [DataMember(Order = 6)]
        public string SyncMessage { get; set; } = null;

        public int fileId { get; set; }

        public int MaxSyncYearsAllowed { get; set; }

        public bool IsQBD { get; set; }

        public void ProcessGL(QbIConnection qbIConnection)
        {
            var fileGuid = qbIConnection.GetFileId().Guid.ToString();
            var glParse = new QBDParseConnector();
            var importStarted = glParse.StartSync(qbIConnection.GetFileId().Guid.ToString(), FileHistoryId, this.fileId);
            SyncMessage = "Finished GL Query";
            // A false result leaves the skip message in SyncMessage and sends nothing.
            if (importStarted == false)
            {
                SyncMessage = "Skipping GL, sync was already in progress or recently completed.";
                return;
            }
            var today = DateTime.Today;
            var startYear = (this.SyncFullGL ? today.Year - MaxSyncYearsAllowed : today.Year - 2); // If Full sync, we start MaxSyncYearsAllowed years ago otherwise start "2 years ago"
            // A fiscal year that does not start in January reaches back one more year. For
            // example, with month 7 and a non-full sync in year Y, startYear becomes Y-3, so the
            // loop covers Jul Y-3 to Jun Y-2, Jul Y-2 to Jun Y-1 and Jul Y-1 to Jun Y.
            if (this.StartReportDate.Month != 1)
            {
                startYear = startYear - 1; // E.G 2015 -> 2014 
            }

            // The current year is excluded here and handled by GetThisYearPackages.
            for (var year = startYear; year < today.Year; year++)
            {
                foreach (var glPackage in GetPackagesForYear(qbIConnection, year))
                {
                    glParse.SendGLReports(fileGuid, FileHistoryId, glPackage, this.fileId);
                }
            }

            foreach (var glPackage in GetThisYearPackages(qbIConnection))
            {
                glParse.SendGLReports(fileGuid, FileHistoryId, glPackage, this.fileId);
            }

            // Balance sheet types are not split by year; each gets one report spanning startYear
            // to today.
            foreach (var glPackage in GetAllBalanceSheetPackages(qbIConnection, startYear))
            {
                glParse.SendGLReports(fileGuid, FileHistoryId, glPackage, this.fileId);
            }
            // FinishSync is called only for IsQBD; otherwise the sync is left open after the last
            // package.
            if (IsQBD)
            {
                glParse.FinishSync(FileHistoryId);
            }
        }

        IEnumerable<GLPackage> GetAllBalanceSheetPackages(QbIConnection qbIConnection, int startYear)
        {
            // This starts on January 1 even when the fiscal year starts later, so it begins before
            // the first fiscal period requested above.
            DateTime start = new DateTime(startYear, 1, 1);
            DateTime end = DateTime.Today;
            foreach (var accountType in BSAccountTypes)
            {
                var qbxml = GetQbxml(accountType, start, end);
                var reportXml = qbIConnection.QbSession.ProcessRequest(qbxml, 5);
                yield return new GLPackage() { AccountType = accountType, ReportXML = reportXml.ToString() };
            }
        }

        IEnumerable<GLPackage> GetPackagesForYear(QbIConnection qbIConnection, int year)
        {
            foreach (var accountType in PLAccountTypes)
            {
                DateTime start;
                DateTime end;
                if (this.StartReportDate.Month != 1)
                {
                    var startOfMonth = new DateTime(year, this.StartReportDate.Month, 1);
                    // Because the start is always the first of a month, adding one year and
                    // subtracting a day gives the last day of the twelfth month; for example, 1
                    // Jul Y ends on 30 Jun Y+1.
                    var endOfCycle = startOfMonth.AddYears(1).AddDays(-1);
                    start = startOfMonth;
                    end = endOfCycle;
                    var qbxml = GetQbxml(accountType, start, end);
                    var reportXml = qbIConnection.QbSession.ProcessRequest(qbxml, 5);
                    yield return new GLPackage() { AccountType = accountType, ReportXML = reportXml.ToString() };

                }
                else
                {
                    // For a January fiscal start, each period is the plain calendar year.
                    start = new DateTime(year, 1, 1);
                    end = new DateTime(year, 12, 31);
                    var qbxml = GetQbxml(accountType, start, end);
                    var reportXml = qbIConnection.QbSession.ProcessRequest(qbxml, 5);
                    yield return new GLPackage() { AccountType = accountType, ReportXML = reportXml.ToString() };
                }



            }
        }

        IEnumerable<GLPackage> GetThisYearPackages(QbIConnection qbIConnection)
        {
            var today = DateTime.Today;
            DateTime end = today;
            DateTime start;
            if (this.StartReportDate.Month != 1)
            {
                start = new DateTime(today.Year, this.StartReportDate.Month, 1);
            }
            else
            {
                start = new DateTime(today.Year, 1, 1);
            }

            // This happens when today falls before the fiscal start month, e.g. month 7 while
            // today is in March; that period is already covered by the last past-year cycle, so no
            // packages are produced.
            if (start > end)
            {
                yield break;
            }
            foreach (var accountType in PLAccountTypes)
            {
                var qbxml = GetQbxml(accountType, start, end);
                var reportXml = qbIConnection.QbSession.ProcessRequest(qbxml, 5);
                yield return new GLPackage() { AccountType = accountType, ReportXML = reportXml.ToString() };
            }
        }

        /// <summary>
        /// Each entry becomes its own AccountTypeFilter request over the full balance-sheet span.
        /// </summary>
        public IList<string> BSAccountTypes = new List<string> {
            "AccountsPayable", "AccountsReceivable", "Bank", "CreditCard", "CurrentLiability", "Equity", "FixedAsset", "LongTermLiability", "OtherAsset", "OtherCurrentAsset", "OtherCurrentLiability"
        };


        /// <summary>
        /// Each entry is requested once per past fiscal year and once for the current partial year.
        /// </summary>
        public IList<string> PLAccountTypes = new List<string> {
            "CostOfSales", "OrdinaryExpense", "OrdinaryIncome", "OtherExpense", "OtherIncome"
        };
        #endregion

        #region Overrides
        /// <summary>
        /// Builds one GeneralDetailReportQueryRq for a single account type between two dates. It
        /// asks for posting transactions only, all detail and the listed columns, and uses
        /// QBXMLReportBasis as the report basis.
        /// </summary>
        public Qbxml GetQbxml(string accountType, DateTime start, DateTime end)
        {
            var qbxmlRequest = new XElement("GeneralDetailReportQueryRq");
            qbxmlRequest.Add(new XElement("GeneralDetailReportType", "GeneralLedger"));
            qbxmlRequest.Add(new XElement("DisplayReport", "false"));
            qbxmlRequest.Add(new XElement("ReportPeriod",
                new XElement("FromReportDate", start.ToString(DateOnlyFormat)),
                new XElement("ToReportDate", end.ToString(DateOnlyFormat))));
            qbxmlRequest.Add(new XElement("ReportAccountFilter",
                new XElement("AccountTypeFilter", accountType)));
            qbxmlRequest.Add(new XElement("ReportDetailLevelFilter", "All"));
            qbxmlRequest.Add(new XElement("ReportPostingStatusFilter", "Posting"));

            // These attributes only exist for GeneralLedgerReport

            qbxmlRequest.Add(new XElement("IncludeColumn", "TxnType"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "Date"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "RefNumber"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "Name"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "Memo"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "SplitAccount"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "Debit"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "Credit"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "RunningBalance"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "Item"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "Class"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "Quantity"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "NameAccountNumber"));
            qbxmlRequest.Add(new XElement("IncludeColumn", "Account"));
            // Limits the report to accounts that are in use.
            qbxmlRequest.Add(new XElement("IncludeAccounts", "InUse"));

            qbxmlRequest.Add(new XElement("ReportBasis", QBXMLReportBasis));
            return new Qbxml(qbxmlRequest);
        }

        public override string GetDetailsAfterSync()
        {
            // The fallback applies only when ProcessGL never ran or never set the message.
            return string.Format(SyncMessage ?? $"Finished GL Query");
        }
        #endregion

        /// <summary>
        /// Always returns an empty string; QuickbooksTimesInfo is not read.
        /// </summary>
        public string GetQuickbooksTimesInfo()
        {
            return "";
        }

        /// <summary>
        /// The parameterless form returns null; requests come from the overload that takes an
        /// account type and dates.
        /// </summary>
        protected override Qbxml GetQbxml()
        {
            return null;
        }
    }
}
