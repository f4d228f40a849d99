/*
 * Carries financial data from Xero as a list of entries, each holding a ListId, an amount, a date
 * and a report type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelreNex.CyleBex.Shared.Reporting;

namespace DormeRa.SyncService.Shared.Xero.Queries {
    [DataContract]
    public class XeroFinancialDataQuery : XeroQuery {
        [DataMember(Order = 1)]
        public IList<FinancialDataEntry> FinancialDataEntries { get; set; }

        [DataContract]
        public class FinancialDataEntry {
            [DataMember(Order = 1)]
            public string ListId { get; set; }

            private decimal _amount;
            /// <summary>
            /// The backing field adds no logic: Amount reads and writes _amount unchanged.
            /// </summary>
            [DataMember(Order = 2)]
            public decimal Amount
            {
                get
                {
                    return _amount;
                }
                set
                {
                    _amount = value;
                }
            }

            /// <summary>
            /// Date is a plain DateTime, so unlike the DateTimeOffset fields of Query it does not
            /// pass through DateTimeOffsetSurrogate and carries no offset.
            /// </summary>
            [DataMember(Order = 3)]
            public DateTime Date { get; set; }

            [DataMember(Order = 4)]
            public ReportType ReportType { get; set; }

            public override string ToString() {
                return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
            }
        }
    }
}
