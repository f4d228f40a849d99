/*
 * Flattens a grid into its data rows by descending through group-by rows, and yields nothing for a
 * null grid or null row collection.
 */
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinGrid;

namespace DormeRa.SyncClient.Grid
{
    public static class GridExtensions
    {
        public static IEnumerable<UltraGridRow> FlattenedRows(this UltraGrid ultraGrid)
        {
            return ultraGrid?.Rows == null ? Enumerable.Empty<UltraGridRow>() : ultraGrid.Rows.SelectMany(GetChildRowsRecursive);
        }

        private static IEnumerable<UltraGridRow> GetChildRowsRecursive(this UltraGridRow row)
        {
            // Group-by rows are never yielded themselves, only their descendants. For example,
            // group A holding r1 and a subgroup B with r2 yields r1 and r2. Non-group rows are
            // yielded without their child bands.
            if (row is UltraGridGroupByRow groupByRow)
            {
                if (groupByRow.ChildBands == null)
                    yield break;

                foreach (var childRow in groupByRow.ChildBands.OfType<UltraGridChildBand>().SelectMany(x => x.Rows).SelectMany(GetChildRowsRecursive))
                    yield return childRow;
            }
            else
                yield return row;
        }
    }
}
