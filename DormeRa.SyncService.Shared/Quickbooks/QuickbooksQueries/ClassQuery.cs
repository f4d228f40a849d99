/*
 * Looks up the full names of the classes in Classes by their ListIDs and writes them onto the
 * matching ClassModel objects. The request filters on every ListID and asks only for ListID and
 * FullName. The response is parsed into temporary models, which are then matched back by ListID.
 * ServerOnly is true exactly when Classes is empty.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Xml.XPath;
using MelreNex.CyleBex.Shared.SharedExtensions;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Quickbooks.Utility;
using DormeRa.SyncService.Shared.Utility;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
  [DataContract]
  public class ClassQuery : QuickbooksQuery
  {
    public override bool ProcessByScheduler => true;

    protected override Qbxml GetQbxml()
    {
      XElement request = new XElement("ClassQueryRq");
      // With an empty Classes list no ListID element is added, so the request carries no ListID
      // filter.
      foreach (ClassModel classModel in this.Classes)
        request.Add(new XElement("ListID", classModel.ListId));
      request.Add(new XElement("IncludeRetElement", "ListID"));
      request.Add(new XElement("IncludeRetElement", "FullName"));
      return new Qbxml(request);
    }

    protected override void ProcessQbxmlResponse(XDocument xdoc)
    {
      foreach (ClassModel classModel in xdoc.XPathSelectElements("//QBXML/QBXMLMsgsRs/ClassQueryRs/ClassRet").Select(x => new ClassModel()
      {
        FullName = x.ElementValue("FullName"),
        ListId = x.ElementValue("ListID")
      }).ToArray())
      {
        // Names are copied onto the existing instances instead of replacing the list. Returned
        // classes with no match are ignored, and on duplicate ListIDs only the first match is
        // updated.
        ClassModel classFromList = this.Classes.FirstOrDefault(x => x.ListId == classModel.ListId);
        if (classFromList != null)
          classFromList.FullName = classModel.FullName;
      }
    }

    public override bool ServerOnly => this.Classes.IsEmpty<ClassModel>();

    /// <summary>
    /// A null list gives "No classes found", while an empty list gives "Classes obtained (0): ".
    /// </summary>
    public override string GetDetailsAfterSync() => this.Classes == null ? "No classes found" : string.Format("Classes obtained ({0}): {1}", this.Classes.Count, string.Join(", ", this.Classes.Select(x => x.FullName)));
  }
}
