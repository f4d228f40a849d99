using System;
using System.Runtime.Serialization;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncService.Shared.Quickbooks.Models;

namespace DormeRa.SyncService.Shared.GenericQueries
{
    /// <summary>
    /// A location on the service as LocationStream carries it, with the file (and class) linked
    /// to it. Member numbers match LocationForClass where the two share a member.
    /// </summary>
    [DataContract]
    public class Location
    {
        [DataMember(Order = 1)]
        public int Id { get; set; }

        [DataMember(Order = 2)]
        public string Name { get; set; }

        [DataMember(Order = 3)]
        public int FileId { get; set; }

        [DataMember(Order = 4)]
        public string FilePath { get; set; }

        [DataMember(Order = 5)]
        public string ClassName { get; set; }

        [DataMember(Order = 6)]
        public string ClassListId { get; set; }

        [DataMember(Order = 7)]
        public int? ContainerFileId { get; set; }

        [DataMember(Order = 8)]
        public Guid FileGuid { get; set; }

        [DataMember(Order = 9)]
        public int CompanyId { get; set; }

        [DataMember(Order = 10)]
        public string CompanyName { get; set; }

        [DataMember(Order = 11)]
        public FileType FileType { get; set; }

        [DataMember(Order = 12)]
        public bool IsByClass { get; set; }

        [DataMember(Order = 13)]
        public AddressModel Address { get; set; }
    }
}
