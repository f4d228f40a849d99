/*
 * WCF message contract in which FileId, ForceSync and DateModified travel as headers and FilePath
 * travels as the body, so the path is the message payload.
 */
using System;
using System.ServiceModel;
using DormeRa.SyncService.Shared.Contract;

namespace DormeRa.SyncService.Shared.Utility
{
    [MessageContract]
    public class StartSyncRequest
    {
        [MessageHeader]
        public virtual FileIdModel FileId { get; set; }

        [MessageHeader]
        public virtual bool ForceSync { get; set; }

        [MessageHeader]
        public virtual DateTimeOffset DateModified { get; set; }

        [MessageBodyMember]
        public virtual string FilePath { get; set; }
    }
}
