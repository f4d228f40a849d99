/*
 * Carries chart-of-accounts records for a QuickBooks Online sync. Accounts holds one
 * FinancialAccount per account, and both the query and the nested type are data contracts whose
 * DataMember Order fixes the serialized member sequence. ToString renders one account as indented
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Newtonsoft.Json;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;


namespace DormeRa.SyncService.Shared.QBO.Queries
{
    [DataContract]
    public class QBOAccountQuery : QBOQuery
    {
        [DataMember(Order = 1)]
        public IList<FinancialAccount> Accounts { get; set; }

        [DataContract]
        public class FinancialAccount
        {
            /// <summary>
            /// NotNull is a JetBrains analysis annotation only, and nothing here rejects a null at
            /// runtime.
            /// </summary>
            [DataMember(Order = 1), NotNull]
            public string Name { get; set; }
            [DataMember(Order = 2), NotNull]
            public string FullName { get; set; }
            [DataMember(Order = 3)]
            public DateTimeOffset DateCreated { get; set; }
            [DataMember(Order = 4)]
            public DateTimeOffset DateModified { get; set; }
            [DataMember(Order = 5), NotNull]
            public AccountType AccountType { get; set; }
            [DataMember(Order = 6)]
            public string ListId { get; set; }
            [DataMember(Order = 7)]
            public string ParentRef_ListId { get; set; }
            [DataMember(Order = 8)]
            public CashFlowClassification CashFlowClassification { get; set; }
            [DataMember(Order = 9)]
            public SpecialAccountType? SpecialAccountType { get; set; }
            [DataMember(Order = 10)]
            public string AccountNumber { get; set; }
            /// <summary>
            /// QBOId has no DataMember, so under the data contract it is left out of serialized
            /// output, including the ToString JSON, because Newtonsoft.Json honours DataContract
            /// opt-in.
            /// </summary>
            public string QBOId { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this, Formatting.Indented);
            }
        }
    }
}
