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
  /// <summary>
  /// Builds one aging-summary request per report type and class, and hands them out one at a time
  /// across client round trips.
  /// </summary>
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
      // The queue is filled on first call, so later calls keep draining it; null once it is empty
      // ends the request sequence.
      if (this._queue == null)
        this._queue = new Queue<Qbxml>(this.GetAllQbxmls());
      return this._queue.Count == 0 ? (Qbxml) null : this._queue.Dequeue();
    }

    protected IEnumerable<Qbxml> GetAllQbxmls()
    {
      List<Qbxml> qbxmlList = new List<Qbxml>();
      // Payables come before receivables. With three classes this yields six requests: three AP,
      // then three AR.
      foreach (string reportType in new string[2]
      {
        "APAgingSummary",
        "ARAgingSummary"
      })
      {
        // With no classes, one unfiltered request is made per report type instead of one per
        // class.
        if (this.Classes.IsEmpty<ClassModel>())
          qbxmlList.Add(AgingReportQuery.GetSingleQbxml(reportType, (string) null));
        else
          qbxmlList.AddRange(this.Classes.Select<ClassModel, Qbxml>((Func<ClassModel, Qbxml>) (@class => AgingReportQuery.GetSingleQbxml(reportType, @class.ListId))));
      }
      return (IEnumerable<Qbxml>) qbxmlList;
    }

    private static Qbxml GetSingleQbxml(string reportType, string listId)
    {
      XElement content = new XElement((XName) "AgingReportQueryRq");
      // The class ListID doubles as the requestID, so a response can be matched to the class it
      // was filtered by.
      if (listId != null)
        content.Add((object) new XAttribute((XName) "requestID", (object) listId));
      content.Add((object) new XElement((XName) "AgingReportType", (object) reportType));
      content.Add((object) new XElement((XName) "DisplayReport", (object) "false"));
      content.Add((object) new XElement((XName) "ReportDateMacro", (object) "All"));
      // Children of the class are included in the filter, so a parent class total covers its
      // subclasses.
      if (listId != null)
        content.Add((object) new XElement((XName) "ReportClassFilter", (object) new XElement((XName) "ListIDWithChildren", (object) listId)));
      content.Add((object) new XElement((XName) "ReportDetailLevelFilter", (object) "All"));
      content.Add((object) new XElement((XName) "ReportPostingStatusFilter", (object) "Posting"));
      return new Qbxml(content);
    }

    public override string GetDetailsAfterSync() => "Finished";

    public string GetQuickbooksTimesInfo() => "-";
  }
}
