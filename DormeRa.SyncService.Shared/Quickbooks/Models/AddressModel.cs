using System.Runtime.Serialization;
using MelreNex.CyleBex.Shared.Enumeration;

namespace DormeRa.SyncService.Shared.Quickbooks.Models
{
    [DataContract]
    public class AddressModel
    {
        [DataMember(Order = 1)]
        public string Addr1 { get; set; }

        [DataMember(Order = 2)]
        public string Addr2 { get; set; }

        [DataMember(Order = 3)]
        public string City { get; set; }

        [DataMember(Order = 4)]
        public string Zip { get; set; }

        [DataMember(Order = 5)]
        public StateEnum State { get; set; }

        [DataMember(Order = 6)]
        public CountryEnum Country { get; set; }
    }
}
