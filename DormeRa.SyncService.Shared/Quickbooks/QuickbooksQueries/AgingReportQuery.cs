/*
 * Builds QBXML aging report requests and hands them out one per call. The first GetQbxml call
 * builds the full set and queues it. Each later call dequeues the next request, and the method
 * returns null once the queue is empty. Each report type gets one unfiltered request when Classes
 * is empty, or one request per class otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Quickbooks.Utility;
using DormeRa.SyncService.Shared.Utility;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
  [DataContract]
  public class AgingReportQuery : QuickbooksQuery, IPerformMultipleClientRequests
  {
    private Queue<Qbxml> _queue;

    public override bool ProcessByScheduler => true;

    [DataMember(Order = 1)]
    public IList<TimeSpan> QuickbooksTimes { get; set; }

    [DataMember(Order = 2)]
    public IList<string> QuickbooksTimesInfo { get; set; }

    protected override Qbxml GetQbxml()
    {
      // The queue is filled only on the first call. Once drained it stays empty, so this instance
      // yields its requests a single time and then keeps returning null.
      if (this._queue == null)
        this._queue = new Queue<Qbxml>(this.GetAllQbxmls());
      return this._queue.Count == 0 ? null : this._queue.Dequeue();
    }

    protected IEnumerable<Qbxml> GetAllQbxmls()
    {
      List<Qbxml> qbxmlList = new List<Qbxml>();
      // Requests are grouped by report type. With two classes this gives four requests in the
      // order AP class1, AP class2, AR class1, AR class2. With no classes it gives two requests,
      // AP and then AR.
      foreach (string reportType in new string[2]
      {
        "APAgingSummary",
        "ARAgingSummary"
      })
      {
        if (this.Classes.IsEmpty<ClassModel>())
          qbxmlList.Add(AgingReportQuery.GetSingleQbxml(reportType, null));
        else
          qbxmlList.AddRange(this.Classes.Select(@class => AgingReportQuery.GetSingleQbxml(reportType, @class.ListId)));
      }
      return qbxmlList;
    }

    private static Qbxml GetSingleQbxml(string reportType, string listId)
    {
      XElement request = new XElement("AgingReportQueryRq");
      // A class-filtered request is tagged with the class ListID as its requestID. The same ListID
      // is used below as the class filter, and unfiltered requests carry neither.
      if (listId != null)
        request.Add(new XAttribute("requestID", listId));
      request.Add(new XElement("AgingReportType", reportType));
      request.Add(new XElement("DisplayReport", "false"));
      request.Add(new XElement("ReportDateMacro", "All"));
      if (listId != null)
        request.Add(new XElement("ReportClassFilter", new XElement("ListIDWithChildren", listId)));
      request.Add(new XElement("ReportDetailLevelFilter", "All"));
      request.Add(new XElement("ReportPostingStatusFilter", "Posting"));
      return new Qbxml(request);
    }

    public override string GetDetailsAfterSync() => "Finished";

    public string GetQuickbooksTimesInfo() => "-";
  }
}
