/*
 * Per-file sync limits from the server: year cap, desktop flag and budget date range.
 */
using MelreNex.CyleBex.Shared.Reporting.DateHelpers;

namespace DormeRa.SyncClient.Syncing
{
    class DorraNexLimitations
    {
        public int MaxSyncYearsAllowed { get; set; }

        public bool IsQBDesktop { get; set; }

        public DateRange BudgetSyncLimitRange { get; set; }
    }
}
