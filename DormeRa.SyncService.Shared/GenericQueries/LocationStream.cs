/*
 * Carries a list of Location objects through a WCF message contract as a single body stream,
 * ProtoBuf-serialized and 7-Zip-compressed once the list is large enough. FromLocations builds the
 * stream and sets the IsCompressed header. GetLocations uses that header to decide whether to
 * decompress, then deserializes and disposes the stream. LocationForClass is an ordered
 * data-contract record that can compare itself field by field with a Location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using MelreNex.CyleBex.Shared.Reporting;
using ProtoBuf;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace DormeRa.SyncService.Shared.GenericQueries
{
    public class LocationForClass : IEquatable<Location>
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
        public bool ShouldUpdate { get; set; }

        [DataMember(Order = 13)]
        public AddressModel Address { get; set; }

        /// <summary>
        /// Equality uses only Id, Name, FileId, FilePath, CompanyId and CompanyName. Class,
        /// container, GUID, file type, update flag and address are ignored, so two records that
        /// differ only in those fields still count as equal.
        /// </summary>
        public bool Equals(Location other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Id == other.Id
                && string.Equals(Name, other.Name)
                && FileId == other.FileId
                && string.Equals(FilePath, other.FilePath)
                && CompanyId == other.CompanyId
                && string.Equals(CompanyName, other.CompanyName);
        }
    }

    [MessageContract]
    public class LocationStream
    {
        public const int MinLocationsToCompress = 100;

        /// <summary>
        /// The static constructor runs Bootstrap.Init before the type is first used, so the
        /// serializer setup is in place before any serialization here.
        /// </summary>
        static LocationStream()
        {
            Bootstrap.Init();
        }
        
        [MessageHeader]
        public bool IsCompressed { get; set; }

        [MessageBodyMember]
        public Stream DataStream { get; set; }

        /// <summary>
        /// The stream is read once: the finally block disposes it even when deserialization throws,
        /// and DataStream still points at the disposed stream afterwards. The reader depends on
        /// IsCompressed matching how FromLocations built the stream.
        /// </summary>
        public IList<Location> GetLocations()
        {
            try
            {
                if (DataStream == null)
                {
                    // A missing stream gives an empty array, not null.
                    return new Location[0];
                }

                if (IsCompressed)
                {
                    using (var memoryStream = SevenZipHelper.Decompress(DataStream))
                    {
                        return Serializer.Deserialize<IList<Location>>(memoryStream);
                    }
                }

                return Serializer.Deserialize<IList<Location>>(DataStream);
            }
            finally
            {
                if (DataStream != null)
                {
                    DataStream.Dispose();
                }
            }
        }

        /// <summary>
        /// The cutoff is a count: 99 locations are sent as plain ProtoBuf, while 100 or more are
        /// compressed. A null list also takes the uncompressed branch. The returned stream belongs
        /// to the LocationStream, and GetLocations disposes it.
        /// </summary>
        public static LocationStream FromLocations(IList<Location> locations)
        {
            var memoryStream = new MemoryStream();
            Serializer.Serialize(memoryStream, locations);
            // Rewinding is required because Serialize leaves the position at the end, and both the
            // compressor and a plain reader would otherwise see no data.
            memoryStream.Seek(0, SeekOrigin.Begin);

            if (locations == null || locations.Count() < MinLocationsToCompress)
            {
                return new LocationStream
                {
                    DataStream = memoryStream,
                    IsCompressed = false
                };
            }

            var compressedStream = SevenZipHelper.Compress(memoryStream);
            // Once compression has produced its own stream, the intermediate uncompressed buffer
            // is no longer referenced and is released here.
            memoryStream.Dispose();

            return new LocationStream
            {
                DataStream = compressedStream,
                IsCompressed = true
            };
        }
    }
}
