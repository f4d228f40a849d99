/*
 * Server-only query that the scheduler processes.
 */
using MelreNex.CyleBex.Shared.Reporting;

namespace DormeRa.SyncService.Shared.GenericQueries
{
    public class SetSyncFinishedQuery : ServerOnlyQuery
    {
        public override bool ProcessByScheduler => true;
    }
}
