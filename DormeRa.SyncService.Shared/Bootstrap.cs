using AutoMapper;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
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

        /// <summary>
        /// AutoMapper's static configuration is set once, so every map of the process is made here:
        /// the MYOB account map and the location map of the QuickBooks linking screens too.
        /// </summary>
        private static void InitializeMapping() {
            Mapper.Initialize(cfg => {
            // Cloud sync models
            cfg.CreateMap<FileId, FileIdModel>().AssertValid();
            // FileId is built through its constructor, so the map supplies Id, Guid and SyncKey
            // explicitly instead of setting members.
            cfg.CreateMap<FileIdModel, FileId>()
                .ConstructUsing(
                    fileIdModel => new FileId(fileIdModel.Id, fileIdModel.Guid, fileIdModel.SyncKey)).AssertValid();
            // Mapped locations always start with ShouldUpdate false, so only links made or
            // re-flagged while linking by class are sent.
            cfg.CreateMap<Location, LocationForClass>()
                .ForMember(dst => dst.ShouldUpdate, opt => opt.MapFrom(src => false))
                .AssertValid();
            MYOB.Queries.AccountQuery.CreateMap(cfg);
            });
        }
    }
}
