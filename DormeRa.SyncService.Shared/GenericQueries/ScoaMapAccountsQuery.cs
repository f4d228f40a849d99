/*
 * Server-only query that is flagged for processing by the scheduler.
 */
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Reporting;

namespace DormeRa.SyncService.Shared.GenericQueries
{
    public class ScoaMapAccountsQuery : ServerOnlyQuery
    {
        public override bool ProcessByScheduler => true;
    }
}
