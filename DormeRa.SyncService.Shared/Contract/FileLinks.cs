/*
 * Message contract that carries a list of file path and location pairs as one compressed stream
 * body. FromLinks serializes the list with protobuf, compresses it with SevenZipHelper and wraps
 * the result, and GetLinks reverses both steps. The static constructor runs Bootstrap.Init before
 * the type is first used.
 */
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using ProtoBuf;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace DormeRa.SyncService.Shared.Contract
{
    [MessageContract]
    public class FileLinks
    {
        static FileLinks()
        {
            Bootstrap.Init();
        }

        [MessageBodyMember]
        public Stream DataStream { get; set; }

        /// <summary>
        /// A null stream yields an empty array rather than null, so callers can iterate the result
        /// without checking it.
        /// </summary>
        public IList<Link> GetLinks()
        {
            if (DataStream == null)
            {
                return new Link[0];
            }

            using (var decompressed = SevenZipHelper.Decompress(DataStream))
            {
                return Serializer.Deserialize<IList<Link>>(decompressed);
            }
        }

        public static FileLinks FromLinks(IList<Link> links)
        {
            using (MemoryStream serialized = new MemoryStream())
            {
                Serializer.Serialize(serialized, links);
                // Rewinds after writing so that compression reads the serialized bytes from the
                // start, not from the empty end of the stream.
                serialized.Seek(0, SeekOrigin.Begin);
                // The compressed stream outlives the using block and belongs to the returned
                // message.
                MemoryStream compressed = SevenZipHelper.Compress(serialized);
                return new FileLinks
                {
                    DataStream = compressed
                };
            }
        }

        /// <summary>
        /// Two links are equal when FilePath matches by ordinal, case-sensitive comparison and
        /// LocationId matches. The == and != operators go through object.Equals, so two null links
        /// compare equal.
        /// </summary>
        [ProtoContract]
        public class Link : System.IEquatable<Link>
        {
            [ProtoMember(1)]
            public string FilePath { get; set; }

            [ProtoMember(2)]
            public int LocationId { get; set; }

            public bool Equals(Link other)
            {
                if (ReferenceEquals(other, null))
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                return string.Equals(FilePath, other.FilePath) && LocationId == other.LocationId;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(obj, null))
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                if (obj.GetType() != this.GetType())
                {
                    return false;
                }

                return Equals((Link)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Example: a null FilePath with LocationId 5 gives 0 * 397 ^ 5 = 5. The
                    // unchecked block lets the multiplication wrap on overflow.
                    return ((FilePath != null ? FilePath.GetHashCode() : 0) * 397) ^ LocationId;
                }
            }

            public static bool operator ==(Link left, Link right)
            {
                return Equals(left, right);
            }

            public static bool operator !=(Link left, Link right)
            {
                return !Equals(left, right);
            }
        }
    }
}
