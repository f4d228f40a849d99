/*
 * Stands in for any Enumeration subclass on the wire and keeps only its integer Value;
 * ProtobufBootstrap registers one closed type per Enumeration it finds.
 */
using System.Runtime.Serialization;
using MelreNex.CyleBex.Shared.Enumeration;

namespace DormeRa.SyncService.Shared.ProtoBufSurrogates {
    [DataContract]
    internal class EnumerationSurrogate<T> where T : Enumeration {
        [DataMember(Order = 1)] public int? Value { get; set; }

        /// <summary>
        /// A missing Value reads back as null, and a null enumeration writes a null Value, so null
        /// survives a round trip.
        /// </summary>
        public static explicit operator T(EnumerationSurrogate<T> enumerationSurrogate) {
            return enumerationSurrogate.Value != null ? Enumeration.FromValue<T>(enumerationSurrogate.Value) : default(T);
        }

        public static explicit operator EnumerationSurrogate<T>(T enumeration) {
            return new EnumerationSurrogate<T> {Value = enumeration == null ? default(int?) : enumeration.Value};
        }
    }
}
