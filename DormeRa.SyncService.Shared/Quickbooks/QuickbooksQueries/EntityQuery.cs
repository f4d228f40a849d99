using System.Runtime.Serialization;
using System.Xml.Linq;
using DormeRa.SyncService.Shared.Quickbooks.Utility;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
  [DataContract]
  public class EntityQuery : QuickbooksQuery
  {
    public override bool ProcessByScheduler => true;

    /// <summary>
    /// All entities are requested, active and inactive, with only the fields needed to rebuild the
    /// hierarchy and track changes.
    /// </summary>
    protected override Qbxml GetQbxml() => new Qbxml(new XElement[1]
    {
      new XElement((XName) "EntityQueryRq", (object) new XElement((XName) "ActiveStatus", (object) "All"), (object) new XElement((XName) "IncludeRetElement", (object) "ParentRef"), (object) new XElement((XName) "IncludeRetElement", (object) "Name"), (object) new XElement((XName) "IncludeRetElement", (object) "IsActive"), (object) new XElement((XName) "IncludeRetElement", (object) "ListID"), (object) new XElement((XName) "IncludeRetElement", (object) "TimeCreated"), (object) new XElement((XName) "IncludeRetElement", (object) "TimeModified"))
    });

    public override string GetDetailsBeforeSync() => "Performing a full entity query";

    public override string GetDetailsAfterSync() => string.Format("{0}.  Finished.", (object) this.GetDetailsBeforeSync());
  }
}
