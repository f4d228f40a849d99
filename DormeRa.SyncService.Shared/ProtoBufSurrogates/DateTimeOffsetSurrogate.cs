/*
 * Lets protobuf-net carry DateTimeOffset values, which ProtobufBootstrap maps to this surrogate.
 * Each value is split into its clock time and UTC offset and is rebuilt from the two on read.
 */
using System;
using System.Runtime.Serialization;

namespace DormeRa.SyncService.Shared.ProtoBufSurrogates {
    [DataContract]
    public class DateTimeOffsetSurrogate {
        [DataMember(Order = 1)]
        public DateTime DateTime { get; set; }

        [DataMember(Order = 2)]
        public TimeSpan Offset { get; set; }

        public static explicit operator DateTimeOffset(DateTimeOffsetSurrogate surrogate) {
            return new DateTimeOffset(surrogate.DateTime, surrogate.Offset);
        }

        /// <summary>
        /// DateTimeOffset.DateTime has Kind Unspecified, so the constructor above accepts it back
        /// with any offset.
        /// </summary>
        public static explicit operator DateTimeOffsetSurrogate(DateTimeOffset dateTimeOffset) {
            return new DateTimeOffsetSurrogate {
                DateTime = dateTimeOffset.DateTime, Offset = dateTimeOffset.Offset
            };
        }
    }
}
