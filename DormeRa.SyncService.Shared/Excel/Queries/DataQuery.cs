/*
 * Serializable query payload that carries account balances, entity balances and aging entries for
 * the file types that ExcelQuery accepts. It takes scheduler processing from ExcelQuery and, after
 * a sync, reports the display name of the file type being synced. Each nested class is a flat data
 * contract whose Order values, not its declaration order, set the serialized member order. The
 * three lists are never initialized here, so any of them can be null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncService.Shared.Excel.Queries
{
    /// <summary>
    ///     Any excel query is processed directly passed to the <see cref="IConnection" />
    /// </summary>
    [DataContract]
    public class DataQuery : ExcelQuery
    {
        public override string GetDetailsAfterSync() => SyncingFileType.DisplayName;

        [DataMember(Order = 1)]
        public IList<FinancialAccount> FinancialAccounts { get; set; }

        [DataMember(Order = 2)]
        public IList<FinancialEntity> FinancialEntities { get; set; }

        [DataMember(Order = 3)]
        public IList<AgingEntry> AgingEntries { get; set; }

        /// <summary>
        /// One balance of one account on one date. ReportTypeEnum holds the report type as an int
        /// rather than as an enum.
        /// </summary>
        [DataContract]
        public class FinancialAccount
        {
            /// <see cref="Account.Name" />
            [DataMember(Order = 1)]
            public string Name { get; set; }

            /// <see cref="Account.FullName" />
            [DataMember(Order = 2)]
            public string FullName { get; set; }

            /// <see cref="Account.AccountId" />
            [DataMember(Order = 3)]
            public int AccountId { get; set; }

            /// <see cref="FinancialBalance.Date" />
            [DataMember(Order = 4)]
            public DateTime Date { get; set; }

            /// <see cref="FinancialBalance.Amount" />
            [DataMember(Order = 5)]
            public decimal Amount { get; set; }

            /// <see cref="FinancialBalance.ReportType" />
            [DataMember(Order = 6)]
            public int ReportTypeEnum { get; set; }

            [DataMember(Order = 7)]
            public AccountType AccountType { get; set; }

            //! used for scoa/quickbooks mapping (must match quickbooks 'ListId')
            [DataMember(Order = 8)]
            public string ListId { get; set; }

            /// <summary>
            /// Held next to ListId as a plain string. Nothing here checks that it refers to an
            /// account that exists.
            /// </summary>
            [DataMember(Order = 9)]
            public string ParentRef_ListId { get; set; }

            /// <see cref="Account.CashFlowClassification"></see>
            [DataMember(Order = 10)]
            public CashFlowClassification? CashFlowClassification { get; set; }

            [DataMember(Order = 11)]
            public bool IsLocked { get; set; }
        }

        /// <summary>
        /// Has the same shape as FinancialAccount but describes a named entity. It uses a 64-bit
        /// EntityId and an EntityType in place of the account fields and has no cash-flow
        /// classification or lock flag.
        /// </summary>
        [DataContract]
        public class FinancialEntity
        {
            /// <see cref="Customer.Name" />
            /// IncomeStatementData.Name
            [DataMember(Order = 1)]
            public string Name { get; set; }

            /// <see cref="Customer.FullName" />
            /// IncomeStatementData.FullName
            [DataMember(Order = 2)]
            public string FullName { get; set; }

            /// <see cref="Customer.CustomerId" />
            /// IncomeStatementData.CustomerId
            [DataMember(Order = 3)]
            public long EntityId { get; set; }

            /// <see cref="FinancialBalance.Date" />
            [DataMember(Order = 4)]
            public DateTime Date { get; set; }

            /// <see cref="FinancialBalance.Amount" />
            [DataMember(Order = 5)]
            public decimal Amount { get; set; }

            /// <see cref="FinancialBalance.ReportType" />
            [DataMember(Order = 6)]
            public int ReportTypeEnum { get; set; }

            /// <see cref="Customer.EntityType" />
            /// IncomeStatementData.EntityType
            [DataMember(Order = 7)]
            public EntityType EntityType { get; set; }

            //! used for scoa/quickbooks mapping (must match quickbooks 'ListId')
            [DataMember(Order = 8)]
            public string ListId { get; set; }

            [DataMember(Order = 9)]
            public string ParentRef_ListId { get; set; }
        }

        /// <summary>
        /// Order 3 belongs to ReportTypeEnum even though it is declared after Amount. The wire
        /// order is therefore Name, FullName, ReportTypeEnum, Amount, AgingEnum, OriginalAmount,
        /// and these numbers should be kept when members are added.
        /// </summary>
        [DataContract]
        public class AgingEntry
        {
            /// <summary>
            /// NotNull is only an annotation for code analysis, so deserialization can still leave
            /// these properties null.
            /// </summary>
            [NotNull]
            [DataMember(Order = 1)]
            public string Name { get; set; }

            [NotNull]
            [DataMember(Order = 2)]
            public string FullName { get; set; }

            [DataMember(Order = 4)]
            public decimal Amount { get; set; }

            /// <summary>
            /// Like ReportTypeEnum, AgingEnum stores its category as a plain int.
            /// </summary>
            [DataMember(Order = 5)]
            public int AgingEnum { get; set; }

            [DataMember(Order = 3)]
            public int ReportTypeEnum { get; set; }

            [DataMember(Order = 6)]
            public decimal OriginalAmount { get; set; }
        }
    }
}
