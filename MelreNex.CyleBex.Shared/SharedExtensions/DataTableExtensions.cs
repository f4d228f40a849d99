/*
 * Lazily maps each DataTable row to a T by giving the row's values and the table's column names to
 * an IObjectFromProperties transformer; a table without rows or columns yields nothing.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace MelreNex.CyleBex.Shared.SharedExtensions {
    public static class DataTableExtensions {

        [NotNull, UsedImplicitly]
        public static IEnumerable<T> ConvertRowsTo<T>(this DataTable table, IObjectFromProperties<T> resultTransformer)
            where T : class, new() {
            if (table.Rows.Count < 1) yield break;

            if (table.Columns.Count < 1) yield break;

            // Names are read once, in column order, so they match each row's ItemArray index by
            // index.
            var columns = table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();

            foreach (DataRow row in table.Rows) {
                var item = resultTransformer.GetItem(row.ItemArray, columns);
                yield return item;
            }
        }

    }
}
