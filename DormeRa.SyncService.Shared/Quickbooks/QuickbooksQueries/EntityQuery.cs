/*
 * Sends one entity query that covers both active and inactive entities. Only parent reference,
 * name, active flag, ListID and the creation and modification times are returned for each entity.
 */
using System.Runtime.Serialization;
using System.Xml.Linq;
using DormeRa.SyncService.Shared.Quickbooks.Utility;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
  [DataContract]
  public class EntityQuery : QuickbooksQuery
  {
    public override bool ProcessByScheduler => true;

    protected override Qbxml GetQbxml() => new Qbxml(new XElement[1]
    {
      new XElement("EntityQueryRq", new XElement("ActiveStatus", "All"), new XElement("IncludeRetElement", "ParentRef"), new XElement("IncludeRetElement", "Name"), new XElement("IncludeRetElement", "IsActive"), new XElement("IncludeRetElement", "ListID"), new XElement("IncludeRetElement", "TimeCreated"), new XElement("IncludeRetElement", "TimeModified"))
    });

    public override string GetDetailsBeforeSync() => "Performing a full entity query";

    /// <summary>
    /// Reuses the before-sync text, giving "Performing a full entity query.  Finished.".
    /// </summary>
    public override string GetDetailsAfterSync() => string.Format("{0}.  Finished.", this.GetDetailsBeforeSync());
  }
}
