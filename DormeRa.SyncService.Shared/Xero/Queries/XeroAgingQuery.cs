/*
 * Carries aging entries from Xero, each with a name, amounts, a report type and an age, serialized
 * by their DataMember orders.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Reporting;

namespace DormeRa.SyncService.Shared.Xero.Queries {
    [DataContract]
    public class XeroAgingQuery : XeroQuery {
        [DataMember(Order = 1)]
        public IList<AgingEntry> AgingEntries { get; set; }

        [DataContract]
        public class AgingEntry {
            [NotNull]
            [DataMember(Order = 1)]
            public string FullName { get; set; }

            [DataMember(Order = 2)]
            public decimal Amount { get; set; }

            [DataMember(Order = 3)]
            public ReportType ReportType { get; set; }

            [DataMember(Order = 4)]
            public int Age { get; set; }

            [DataMember(Order = 5)]
            public decimal OriginalAmount { get; set; }

            /// <summary>
            /// CurrencyRate and CurrencyCode have no DataMember, so they are not serialized with
            /// the entry and exist only in the process that fills them.
            /// </summary>
            public float CurrencyRate { get; set; }

            public string CurrencyCode { get; set; }

            public override string ToString() {
                return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
            }
        }
    }
}
