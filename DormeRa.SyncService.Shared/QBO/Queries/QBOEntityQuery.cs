/*
 * Carries list entities for a QuickBooks Online sync in the same shape as the account query, minus
 * the account-specific fields. Entities holds FinancialEntity records with names, created and
 * modified timestamps, an EntityType and list identifiers, all serialized in DataMember order.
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
    public class QBOEntityQuery : QBOQuery
    {
        [DataMember(Order = 1)]
        public IList<FinancialEntity> Entities { get; set; }

        [DataContract]
        public class FinancialEntity
        {
            /// <summary>
            /// NotNull only guides static analysis, so a null Name can still be set and serialized.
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
            public EntityType EntityType { get; set; }
            [DataMember(Order = 6)]
            public string ListId { get; set; }
            [DataMember(Order = 7)]
            public string ParentRef_ListId { get; set; }
            /// <summary>
            /// QBOId lacks DataMember, so the data contract serializers and the ToString JSON both
            /// skip it.
            /// </summary>
            public string QBOId { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this, Formatting.Indented);
            }
        }
    }
}
