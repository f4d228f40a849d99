/*
 * Carries company file details for a QuickBooks Online sync: the fiscal Month, an AddressModel and
 * the file name, serialized in DataMember order.
 */
using System.Runtime.Serialization;
using MelreNex.CyleBex.Shared.Enumeration;
using DormeRa.SyncService.Shared.Quickbooks.Models;

namespace DormeRa.SyncService.Shared.QBO.Queries
{
    [DataContract]
    public class QBOFileInformationQuery : QBOQuery
    {
        [DataMember(Order = 1)]
        public Month FiscalMonth { get; set; }

        [DataMember(Order = 2)]
        public AddressModel Address { get; set; }

        [DataMember(Order = 3)]
        public string FileName { get; set; }
    }
}
