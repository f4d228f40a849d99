/*
 * A three-level setting for non-financial syncing, with values 0 to 2 going from off, to
 * contributors only, to contributors plus bulk syncing.
 */
using System;

namespace MelreNex.CyleBex.Shared.Enumeration
{
    [Serializable]
    public class EnableNonFinancialSyncType : Enumeration
    {
        /// <summary>
        /// Protected, so derived types can add further levels.
        /// </summary>
        protected EnableNonFinancialSyncType(int value, string displayName) : base(value, displayName)
        {
        }

        public static readonly EnableNonFinancialSyncType Disabled = new EnableNonFinancialSyncType(0, "Disabled");
        public static readonly EnableNonFinancialSyncType Enabled = new EnableNonFinancialSyncType(1, "Enabled only for contributors");
        public static readonly EnableNonFinancialSyncType BulkEnabled = new EnableNonFinancialSyncType(2, "Enabled for contributors and for bulk syncing");
    }
}
