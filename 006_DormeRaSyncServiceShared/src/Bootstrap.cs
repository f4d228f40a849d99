using AutoMapper;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.ProtoBufSurrogates;
using DormeRa.SyncService.Shared.Utility;

namespace DormeRa.SyncService.Shared {
    /// <summary>
    /// Entry point that sets up protobuf-net type registration and the AutoMapper maps once per
    /// process; repeated calls are no-ops.
    /// </summary>
    public static class Bootstrap {
        private static readonly object LockingObject = new object();
        private static bool _initialized;

        public static void Init() {
            lock (LockingObject) {
                if (_initialized) return;

                // Set before the work so a second caller under the lock returns at once; if
                // registration throws, later calls will not retry.
                _initialized = true;

                ProtobufBootstrap.Init();
                InitializeMapping();
            }
        }

        private static void InitializeMapping() {
            // Cloud sync models
            Mapper.CreateMap<FileId, FileIdModel>().AssertValid();
            // FileId is built through its constructor, so the map supplies Id, Guid and SyncKey
            // explicitly instead of setting members.
            Mapper.CreateMap<FileIdModel, FileId>()
                .ConstructUsing(
                    fileIdModel => new FileId(fileIdModel.Id, fileIdModel.Guid, fileIdModel.SyncKey)).AssertValid();
        }
    }
}
