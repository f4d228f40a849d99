/*
 * Carries trial balance amounts for a QuickBooks Online sync. FinancialDataEntries holds entries
 * keyed by ListId, each with an amount, date, ReportType, debit or credit side and currency, next
 * to the file's HomeCurrency. GetDetailsAfterSync replaces the base text with one naming that
 * currency.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncService.Shared.QBO.Queries
{
    [DataContract]
    public class QBOFinancialDataQuery : QBOQuery
    {
        [DataMember(Order = 1)]
        public IList<FinancialDataEntry> FinancialDataEntries { get; set; }

        [DataMember(Order = 2)]
        public string HomeCurrency { get; set; }

        [DataContract]
        public class FinancialDataEntry
        {
            [DataMember(Order = 1)]
            public string ListId { get; set; }
            private decimal _amount;
            [DataMember(Order = 2)]
            public decimal Amount
            {
                get { return _amount; }
                // The setter stores the value unchanged, so Amount acts as an auto-property. The
                // private field has no DataMember and is only reached through the property.
                set
                {
                    _amount = value;
                }
            }
            [DataMember(Order = 3)]
            public DateTime Date { get; set; }
            [DataMember(Order = 4)]
            public ReportType ReportType { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this, Formatting.Indented);
            }

            [DataMember(Order = 5)]
            public TrialBalanceType TrialBalanceType { get; set; }

            [DataMember(Order = 6)]
            public string Currency { get; set; }
        }

        /// <summary>
        /// As a Flags enum, Debit (1) and Credit (2) can combine to 3, and an unset value is 0,
        /// which matches neither name.
        /// </summary>
        [Flags]
        public enum TrialBalanceType
        {
            Debit = 0b01,
            Credit = 0b10
        }

        /// <summary>
        /// With HomeCurrency "USD" this yields "QBO Financial Query in USD", and a null currency
        /// leaves the text ending after "in ".
        /// </summary>
        public override string GetDetailsAfterSync()
        {
            return $"QBO Financial Query in {HomeCurrency}";
        }
    }
}
