/*
 * Builds the QBXML report requests for one sync, covering general summary reports, profit-and-loss
 * detail and budget summaries, each as a series of one-month periods starting at StartReportDate
 * and repeated per class when Classes has entries. The first GetQbxml call enumerates all three
 * request series once into a queue, grouped five requests per Qbxml envelope. Each later call
 * hands out the next envelope and returns null once the queue is drained. Building the queue also
 * overwrites EndReportDate through the budget series. ProcessUsing records a missing-class-list
 * failure so that GetDetailsAfterSync can report it instead of "Finished.".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using MelreNex.CyleBex.Shared.Reporting;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncService.Shared.Quickbooks.CustomExceptions;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Quickbooks.Utility;
using MelreNex.CyleBex.Shared.Enumeration;
using DormeRa.SyncService.Shared.Utility;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
    /// <summary>
    /// The DataMember Order values fix the sequence of the request members when the query is
    /// serialized.
    /// </summary>
    [DataContract]
    public class FinancialReportQuery : QuickbooksQuery, IPerformMultipleClientRequests
    {
        #region Request Members
        /// <summary>
        /// Copied unchanged into the ReportBasis element of every detail, summary and budget-free
        /// request built here.
        /// </summary>
        [DataMember(Order = 1)]
        public string QBXMLReportBasis { get; set; }
        
        /// <summary>
        /// Sent as the third IncludeColumn of every profit-and-loss detail request, next to Date
        /// and, when classes exist, Class.
        /// </summary>
        [DataMember(Order = 2)]
        public string QBXMLAmountColumn { get; set; }

        [DataMember(Order = 3)]
        public IList<TimeSpan> QuickbooksTimes { get; set; }

        [DataMember(Order = 4)]
        public IList<string> QuickbooksTimesInfo { get; set; }
        
        /// <summary>
        /// Anchor day for every monthly series; each period begins on this day of the month and
        /// advances with AddMonths(1), so a 2024-01-15 start yields periods 2024-01-15..2024-01-31,
        /// then 2024-02-15..2024-02-29.
        /// </summary>
        [DataMember(Order = 5)]
        public DateTime StartReportDate { get; set; }

        [DataMember(Order = 6)]
        public Month WeeklyFiscalStartMonth { get; set; }

        [DataMember(Order = 7)]
        public DayOfWeek? WeeklyStartDate { get; set; }

        [DataMember(Order = 8)]
        public DateTime? WeeklyReportDate { get; set; }

        /// <summary>
        /// Overwritten by GetBudgetSummaryRequests when the queue is built, so any value set before
        /// the first GetQbxml call does not survive it.
        /// </summary>
        [DataMember(Order = 9)]
        public DateTime EndReportDate { get; set; }

        /// <summary>
        /// Filled only by ProcessUsing, and only from a MissingQuickBooksClassListException.
        /// </summary>
        [DataMember(Order = 10)]
        public string SyncErrorMessage { get; set; }
        

        #endregion Request Members


        public override bool ProcessByScheduler => true;

        #region Methods

        /// <summary>
        /// When set, its End becomes the budget end date in place of the computed one, whether that
        /// End is earlier or later.
        /// </summary>
        public MelreNex.CyleBex.Shared.Reporting.DateHelpers.DateRange BudgetSyncLimitRange { get; set; }

        public override void ProcessUsing(IConnection connection)
        {
            try
            {
                base.ProcessUsing(connection);
            }
            catch (Exception e)
            {
                // Only the missing-class-list exception is recorded; every other exception passes
                // through untouched.
                var ex = e as MissingQuickBooksClassListException;
                if (ex != null)
                {
                    SyncErrorMessage = ex.ToString();
                }

                // A bare throw rethrows the original exception with its stack trace, so recording
                // the message does not swallow the failure.
                throw;
            }
        }
        #endregion Methods

        /// <summary>
        /// Stays null until the first GetQbxml call, which means the requests are built once per
        /// instance and never rebuilt.
        /// </summary>
        private Queue<Qbxml> _qbxmls;

        protected override Qbxml GetQbxml()
        {
            if (_qbxmls == null)
            {
                _qbxmls = GetQbxmlQueue();
            }

            // An empty queue yields null, which signals that every batch has already been handed
            // out.
            if (_qbxmls.Count == 0)
            {
                return null;
            }

            return _qbxmls.Dequeue();
        }

        private Queue<Qbxml> GetQbxmlQueue()
        {
            var generalSummaryRequests = GetGeneralSummaryQbxmlRequests();
            var pAndLDetailRequests = GetProfitAndLossDetailRequests();
            var budgetSummaryRequests = GetBudgetSummaryRequests();
            // The Queue constructor enumerates the lazy iterators immediately. Order is all
            // general summaries, then all profit-and-loss detail, then all budgets, and a chunk
            // can span two kinds. For example, 23 requests become five envelopes, the last holding
            // 3.
            return
                new Queue<Qbxml>(
                    generalSummaryRequests.Concat(pAndLDetailRequests)
                        .Concat(budgetSummaryRequests)
                        .Chunk(5)
                        .Select(x => new Qbxml(x)));
        }

        private IEnumerable<Qbxml> GetProfitAndLossDetailRequests()
        {
            // Cutoff for the detail and summary series: months after the sync timestamp's local
            // date are never requested, and the current month's period ends at this date.
            DateTime today = CurrentSyncTimestamp.LocalDateTime.Date;
            // Use Classes
            if (Classes != null && Classes.Any())
            {
                // Uses the date part only, so a time of day on StartReportDate does not push a
                // period start past today's cutoff.
                DateTime currentReportRunDate = StartReportDate.Date;
                while (currentReportRunDate <= today)
                { 
                    foreach (var classData in Classes)
                    {
                        // Worked example: for a period starting 2024-05-01 with today 2024-05-10,
                        // the end of month 2024-05-31 is cut back to 2024-05-10.
                        DateTime endOfMonth = currentReportRunDate.GetEndOfMonth();
                        if (endOfMonth > today)
                        {
                            endOfMonth = today;
                        }
                        var qbxmlRequest = new XElement("GeneralDetailReportQueryRq");
                        // A null ListId becomes empty only inside requestID; the class filter
                        // below is still given ListId itself.
                        var classId = classData.ListId ?? ""; 
                        var fileId = classData.FileId.ToString();
                        // Encodes report type, month, class list id and file id separated by
                        // pipes. This makes four segments, unlike the three segments of the
                        // summary and budget ids.
                        qbxmlRequest.Add(
                            new XAttribute("requestID",
                                string.Format("{0}|{1}|{2}|{3}", ReportType.ProfitAndLoss.GetReportTypeValue(), currentReportRunDate.ToString("yyyy-MM"), classId, fileId)));
                        qbxmlRequest.Add(new XElement("GeneralDetailReportType", "ProfitAndLossDetail"));
                        qbxmlRequest.Add(new XElement("DisplayReport", "false"));
                        qbxmlRequest.Add(new XElement("ReportPeriod",
                            new XElement("FromReportDate", currentReportRunDate.ToString(DateOnlyFormat)),
                            new XElement("ToReportDate", endOfMonth.ToString(DateOnlyFormat))));
                        qbxmlRequest.Add(new XElement("ReportClassFilter",
                            new XElement("ListIDWithChildren", classData.ListId)));
                        qbxmlRequest.Add(new XElement("ReportDetailLevelFilter", "All"));
                        qbxmlRequest.Add(new XElement("ReportPostingStatusFilter", "Posting"));
                        qbxmlRequest.Add(new XElement("IncludeColumn", "Date"));
                        // The Class column is requested only in this branch, where results are
                        // split by class.
                        qbxmlRequest.Add(new XElement("IncludeColumn", "Class"));
                        qbxmlRequest.Add(new XElement("IncludeColumn", this.QBXMLAmountColumn));
                        qbxmlRequest.Add(new XElement("ReportBasis", QBXMLReportBasis));
                        yield return new Qbxml(qbxmlRequest);
                    }

                    currentReportRunDate = currentReportRunDate.AddMonths(1);
                }
            }
            else
            { 
                // Without classes, one request per month covers the whole file, identified by the
                // query's own FileId and an empty class segment.
                DateTime currentReportRunDate = StartReportDate.Date;
                while (currentReportRunDate <= today)
                {
                    DateTime endOfMonth = currentReportRunDate.GetEndOfMonth();
                    if (endOfMonth > today)
                    {
                        endOfMonth = today;
                    }

                    var qbxmlRequest = new XElement("GeneralDetailReportQueryRq");
                    const string classId = "";
                    var fileId = this.FileId.ToString();
                    qbxmlRequest.Add(
                        new XAttribute("requestID",
                            string.Format("{0}|{1}|{2}|{3}", ReportType.ProfitAndLoss.GetReportTypeValue(), currentReportRunDate.ToString("yyyy-MM"), classId, fileId)));
                    qbxmlRequest.Add(new XElement("GeneralDetailReportType", "ProfitAndLossDetail"));
                    qbxmlRequest.Add(new XElement("DisplayReport", "false"));
                    qbxmlRequest.Add(new XElement("ReportPeriod",
                        new XElement("FromReportDate", currentReportRunDate.ToString(DateOnlyFormat)),
                        new XElement("ToReportDate", endOfMonth.ToString(DateOnlyFormat))));
                    qbxmlRequest.Add(new XElement("ReportDetailLevelFilter", "All"));
                    qbxmlRequest.Add(new XElement("ReportPostingStatusFilter", "Posting"));
                    qbxmlRequest.Add(new XElement("IncludeColumn", "Date"));
                    qbxmlRequest.Add(new XElement("IncludeColumn", QBXMLAmountColumn));
                    qbxmlRequest.Add(new XElement("ReportBasis", QBXMLReportBasis));
                    yield return new Qbxml(qbxmlRequest);
                    currentReportRunDate = currentReportRunDate.AddMonths(1);
                }
            }
        }
 
        private IEnumerable<Qbxml> GetGeneralSummaryQbxmlRequests()
        {
            // Each report type gets its own full month series; the outer loop means all
            // balance-sheet months are yielded before any trial-balance month.
            var reportTypes = new List<ReportType>(4)
            {
                ReportType.BalanceSheet,
                ReportType.TrialBalance,
                ReportType.ExpenseByVendor,
                ReportType.SalesByCustomer,
            };

            DateTime today = CurrentSyncTimestamp.LocalDateTime.Date;
            foreach (var reportType in reportTypes)
            {
                var currentReportRunDate = StartReportDate.Date;
                while (currentReportRunDate <= today)
                {
                    // With no classes, a single unfiltered request per month is built; otherwise
                    // one request per class per month, carrying that class's file and list ids.
                    if (Classes == null || Classes.Count <= 0)
                    {
                        var qbxmlRequest = new QbxmlRequest(currentReportRunDate, null, null, reportType, QBXMLReportBasis);
                        // Passing today caps the final period at the sync date rather than the
                        // calendar month end.
                        yield return qbxmlRequest.ToQbxml(today);
                    }
                    else
                    {
                        foreach (var classData in Classes)
                        {
                            var qbxmlRequest = new QbxmlRequest(currentReportRunDate, classData.FileId, classData.ListId, reportType, QBXMLReportBasis);
                            yield return qbxmlRequest.ToQbxml(today);
                        }
                    }

                    currentReportRunDate = currentReportRunDate.AddMonths(1);
                }
            }
        }

        private IEnumerable<Qbxml> GetBudgetSummaryRequests()
        {
            //Get months in sync range
            int startReportMonth = StartReportDate.Date.Month;
            // This reads the machine clock rather than CurrentSyncTimestamp, so the budget horizon
            // can differ from the date used by the other series.
            var currentDateTime = DateTime.Now;
            // Range should extend through current month or a year from current month depending on whether we are past
            // the sync month in this calendar year.
            bool startReportMonthIsCurrentOrPreviousMonth = startReportMonth <= currentDateTime.Month;
            var yearEnd = new DateTime(currentDateTime.Year + 1, 12, 31);
            // Worked example with now 2024-05-10: a start month of 3 (not later than 5) gives
            // 2026-03-01 minus one day, which is 2026-02-28. A start month of 8 gives 2025-07-31.
            var yearFromCurrentMonthEnd = startReportMonthIsCurrentOrPreviousMonth ? new DateTime(currentDateTime.Year + 2, startReportMonth, 1).AddDays(-1) : new DateTime(currentDateTime.Year + 1, startReportMonth, 1).AddDays(-1);
            // The later of the two dates wins. With the values above, 2026-02-28 beats 2025-12-31
            // in the first case, while 2025-12-31 wins in the second.
            var maxBudgetSyncEnd = yearEnd > yearFromCurrentMonthEnd ? yearEnd : yearFromCurrentMonthEnd;
            EndReportDate = BudgetSyncLimitRange != null ? BudgetSyncLimitRange.End : (maxBudgetSyncEnd);


            // Unlike the other series, the full StartReportDate including any time of day is used,
            // and the loop runs through EndReportDate.
            DateTime currentReportRunDate = StartReportDate;
            while (currentReportRunDate <= EndReportDate)
            {
                if (Classes == null || Classes.Count <= 0)
                {
                    // The fiscal year passed is simply the calendar year of the period month.
                    var qbxmlRequest = new BudgetQbxmlRequest(currentReportRunDate, currentReportRunDate.Year);
                    // EndReportDate takes the role of ToQbxml's today parameter, so the last
                    // budget period is cut back to it.
                    yield return qbxmlRequest.ToQbxml(EndReportDate);
                }
                else
                {
                    foreach (var classData in Classes)
                    {
                        var qbxmlRequest = new BudgetQbxmlRequest(currentReportRunDate, currentReportRunDate.Year, classData.FileId, classData.ListId);
                        yield return qbxmlRequest.ToQbxml(EndReportDate);
                    }
                }

                currentReportRunDate = currentReportRunDate.AddMonths(1);
            }
        }

        public string GetQuickbooksTimesInfo()
        {
            return "";
        }

        public override string GetDetailsAfterSync()
        {
            // Returns "Finished." when IsEmpty reports no recorded message; otherwise the recorded
            // exception text becomes the sync details.
            return SyncErrorMessage.IsEmpty() ? "Finished." : SyncErrorMessage;
        }

        /// <summary>
        /// Holds one month of one general summary report type, optionally restricted to a class,
        /// and renders it as a GeneralSummaryReportQueryRq.
        /// </summary>
        private class QbxmlRequest
        {
            public DateTime Month { get; private set; }
            public int? FileId { get; private set; }

            public ReportType ReportType { get; private set; }
            private string ClassListId { get; set; }
            private string ReportBasis { get; set; }

            public QbxmlRequest(DateTime month, int? fileId, string classListId, ReportType reportType, string reportBasis)
            {
                FileId = fileId;
                Month = month;
                ReportBasis = reportBasis;
                ReportType = reportType;
                ClassListId = classListId;
            }

            /// <summary>
            /// The today argument caps the period end, so a month still in progress ends on that
            /// date.
            /// </summary>
            public Qbxml ToQbxml(DateTime today)
            {
                DateTime endOfMonth = Month.GetEndOfMonth();
                if (endOfMonth > today)
                {
                    endOfMonth = today;
                }

                var qbxmlRequest = new XElement("GeneralSummaryReportQueryRq");
                // string.Format renders a null ClassListId as empty, so an unfiltered request gets
                // an id that ends in a bare pipe, such as "type|2024-03|".
                qbxmlRequest.Add(
                    new XAttribute("requestID",
                        string.Format("{0}|{1}|{2}", ReportType.GetReportTypeValue(), Month.ToString("yyyy-MM"), ClassListId)));
                qbxmlRequest.Add(new XElement("GeneralSummaryReportType", GetGeneralSummaryReportType()));
                qbxmlRequest.Add(new XElement("DisplayReport", "false"));
                qbxmlRequest.Add(new XElement("ReportPeriod",
                    new XElement("FromReportDate", Month.ToString(DateOnlyFormat)),
                    new XElement("ToReportDate", endOfMonth.ToString(DateOnlyFormat))));
                // A class filter is added only for class requests; a null id means the report
                // covers the whole file.
                if (ClassListId != null)
                {
                    qbxmlRequest.Add(new XElement("ReportClassFilter",
                        new XElement("ListIDWithChildren", ClassListId)));
                }
                qbxmlRequest.Add(new XElement("ReportDetailLevelFilter", "All"));
                qbxmlRequest.Add(new XElement("ReportPostingStatusFilter", "Posting"));
                // IncludeSubcolumns is left out of trial-balance requests only; every other
                // summary type gets it set to false.
                if (ReportType != ReportType.TrialBalance)
                {
                    qbxmlRequest.Add(new XElement("IncludeSubcolumns", "false"));
                }
                qbxmlRequest.Add(new XElement("ReturnRows", "ActiveOnly"));
                qbxmlRequest.Add(new XElement("ReturnColumns", "ActiveOnly"));
                qbxmlRequest.Add(new XElement("ReportBasis", ReportBasis));
                return new Qbxml(qbxmlRequest);
            }

            /// <summary>
            /// Maps the report type to the QBXML summary report name and throws for any type
            /// outside these four. GetGeneralSummaryQbxmlRequests only ever passes the four listed
            /// there.
            /// </summary>
            private string GetGeneralSummaryReportType()
            {
                switch (ReportType)
                {
                    case ReportType.BalanceSheet:
                        return "BalanceSheetStandard";
                    case ReportType.SalesByCustomer:
                        return "SalesByCustomerSummary";
                    case ReportType.ExpenseByVendor:
                        return "ExpenseByVendorSummary";
                    case ReportType.TrialBalance:
                        return "TrialBalance";
                }

                throw new Exception("Unable to find matching GeneralSummaryReportType for: " + ReportType);
            }
        }

        /// <summary>
        /// Holds one month of the profit-and-loss budget overview, optionally per class, and
        /// renders it as a BudgetSummaryReportQueryRq.
        /// </summary>
        private class BudgetQbxmlRequest
        {
            private DateTime Month { get; set; }
            private int? FileId { get; set; }
            private string ClassListId { get; set; }
            private int FiscalYear { get; set; }

            /// <summary>
            /// The file and class ids are optional, so the no-class path builds an unfiltered,
            /// accounts-only request.
            /// </summary>
            public BudgetQbxmlRequest(DateTime month, int fiscalYear, int? fileId = null, string classListId = null)
            {
                Month = month;
                FiscalYear = fiscalYear;
                FileId = fileId;
                ClassListId = classListId;
            }

            public Qbxml ToQbxml(DateTime today)
            {
                // Caps the period end at the supplied date, which for budgets is EndReportDate
                // rather than the sync date.
                DateTime endOfMonth = Month.GetEndOfMonth();
                if (endOfMonth > today)
                {
                    endOfMonth = today;
                }

                var qbxmlRequest = new XElement("BudgetSummaryReportQueryRq");
                // The id has three segments (budget type, month, class id), with an empty last
                // segment when no class is given.
                qbxmlRequest.Add(new XAttribute("requestID", string.Format("{0}|{1}|{2}",
                        ReportType.Budget.GetReportTypeValue(), Month.ToString("yyyy-MM"), ClassListId)));
                qbxmlRequest.Add(new XElement("BudgetSummaryReportType", "ProfitAndLossBudgetOverview"));
                qbxmlRequest.Add(new XElement("DisplayReport", "false"));
                // Result rows should filter by accounts and class rows, const of "Accounts" without a ClassListId
                qbxmlRequest.Add(new XElement("FiscalYear", FiscalYear));
                // The class-aware criterion, class filter and date summarizing all hinge on the
                // same null check, so they are always added or left out together.
                if (ClassListId != null)
                {
                    qbxmlRequest.Add(new XElement("BudgetCriterion", "AccountsAndClasses"));
                }
                else
                {
                    qbxmlRequest.Add(new XElement("BudgetCriterion", "Accounts"));
                }
                qbxmlRequest.Add(new XElement("ReportPeriod",
                    new XElement("FromReportDate", Month.ToString(DateOnlyFormat)),
                    new XElement("ToReportDate", endOfMonth.ToString(DateOnlyFormat))));
                if (ClassListId != null)
                {
                    qbxmlRequest.Add(new XElement("ReportClassFilter",
                        new XElement("ListIDWithChildren", ClassListId)));

                    // Date-based budget columns are requested only together with the class filter.
                    qbxmlRequest.Add(new XElement("SummarizeBudgetColumnsBy", "Date"));
                }
                return new Qbxml(qbxmlRequest);
            }
        }
    }
}
