/*
 * Carries a Xero file's fiscal month and address as serialized fields 1 and 2 of this subtype.
 */
using System.Runtime.Serialization;
using MelreNex.CyleBex.Shared.Enumeration;
using DormeRa.SyncService.Shared.Quickbooks.Models;

namespace DormeRa.SyncService.Shared.Xero.Queries {
    [DataContract]
    public class XeroFileInformationQuery : XeroQuery {
        [DataMember(Order = 1)]
        public Month FiscalMonth { get; set; }

        [DataMember(Order = 2)]
        public AddressModel Address { get; set; }
    }
}
