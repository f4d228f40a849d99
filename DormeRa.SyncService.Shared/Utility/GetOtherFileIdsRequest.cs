/*
 * WCF message contract whose only content is the FileIdModel, sent as a header.
 */
using System.ServiceModel;
using DormeRa.SyncService.Shared.Contract;

namespace DormeRa.SyncService.Shared.Utility
{
    [MessageContract]
    public class GetOtherFileIdsRequest
    {
        [MessageHeader]
        public virtual FileIdModel FileId { get; set; }
    }
}
