/*
 * Reads the company's accounting closing date through a preferences query and keeps it in
 * ClosingDate, which is serialized as a data member. A missing, empty or unparseable value leaves
 * ClosingDate unchanged. GetDetailsAfterSync formats the date back with the same DateOnlyFormat it
 * was parsed with.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Xml.XPath;
using DormeRa.SyncService.Shared.Quickbooks.Utility;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
  [DataContract]
  public class ClosingDateQuery : QuickbooksQuery
  {
    public override bool ProcessByScheduler => true;

    [DataMember(Order = 1)]
    public DateTime? ClosingDate { get; set; }

    protected override Qbxml GetQbxml() => new Qbxml(new XElement[1]
    {
      new XElement("PreferencesQueryRq", new XElement("IncludeRetElement", "AccountingPreferences"))
    });

    protected override void ProcessQbxmlResponse(XDocument xdoc)
    {
      XElement closingDateElement = xdoc.XPathSelectElement("//PreferencesQueryRs/PreferencesRet/AccountingPreferences/ClosingDate");
      if (closingDateElement == null || string.IsNullOrEmpty(closingDateElement.Value))
        return;
      DateTime result;
      // The text must match DateOnlyFormat exactly and is read with the invariant culture as local
      // time. Any other format is skipped silently rather than raising an error.
      if (!DateTime.TryParseExact(closingDateElement.Value, DateOnlyFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out result))
        return;
      this.ClosingDate = new DateTime?(result);
    }

    public override string GetDetailsAfterSync() => this.ClosingDate.HasValue ? string.Format("Closing Date: {0}", this.ClosingDate.Value.ToString(DateOnlyFormat)) : "No closing date found in file.";
  }
}
