/*
 * Carries the Xero chart of accounts as a list of FinancialAccount entries, each serialized by its
 * DataMember orders.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Reporting;

namespace DormeRa.SyncService.Shared.Xero.Queries {
    [DataContract]
    public class XeroAccountQuery : XeroQuery {
        [DataMember(Order = 1)]
        public IList<FinancialAccount> Accounts { get; set; }

        [DataContract]
        public class FinancialAccount {
            /// <summary>
            /// NotNull is a JetBrains annotation for code analysis only; nothing here rejects null
            /// at runtime.
            /// </summary>
            [NotNull]
            [DataMember(Order = 1)]
            public string Name { get; set; }

            [NotNull]
            [DataMember(Order = 2)]
            public string FullName { get; set; }

            [DataMember(Order = 3)]
            public DateTimeOffset DateCreated { get; set; }

            [DataMember(Order = 4)]
            public DateTimeOffset DateModified { get; set; }

            [NotNull]
            [DataMember(Order = 5)]
            public AccountType AccountType { get; set; }

            [DataMember(Order = 6)]
            public string ListId { get; set; }

            [DataMember(Order = 7)]
            public string ParentRef_ListId { get; set; }

            public override string ToString() {
                return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
            }

            /// <summary>
            /// ShouldFlip and XeroAccountType lack DataMember, so they are left out of the
            /// DataContract-based serialized form and hold values only within the process that sets
            /// them.
            /// </summary>
            public bool ShouldFlip { get; set; }

            public string XeroAccountType { get; set; }
        }
    }
}
