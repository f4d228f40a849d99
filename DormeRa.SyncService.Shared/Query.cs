/*
 * Base of every query sent for sync: it carries the file, timing and class data shared by all
 * providers. ProcessUsing times the provider-specific Process run against a connection and stores
 * the elapsed time in QueryProcessTime. Subclasses state which file types they accept and whether
 * the scheduler runs them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Newtonsoft.Json;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.Quickbooks.Models;

namespace DormeRa.SyncService.Shared {
    [DataContract]
    public abstract class Query {
        /// <summary>
        /// These orders number Query's own fields; each subclass's fields are nested under its
        /// subtype number, so subclasses may start again at 1.
        /// </summary>
        [DataMember(Order = 1)]
        public virtual FileIdModel FileIdModel { get; set; }

        /// <summary>
        /// Reads straight through FileIdModel, so that must be set first.
        /// </summary>
        public virtual int FileId => FileIdModel.Id;

        [DataMember(Order = 2)]
        public virtual FileType SyncingFileType { get; set; }

        [DataMember(Order = 3)]
        public virtual DateTimeOffset CurrentSyncTimestamp { get; set; }

        [DataMember(Order = 4)]
        public virtual Guid FileHistoryId { get; set; }

        [DataMember(Order = 5)]
        public virtual DateTimeOffset? LastSyncStart { get; set; }

        [DataMember(Order = 6)]
        public virtual int RemainingQueries { get; set; }

        [DataMember(Order = 7)]
        public virtual IList<ClassModel> Classes { get; set; }

        [DataMember(Order = 8)]
        public TimeSpan? QueryProcessTime { get; set; }

        public abstract IList<FileType> ValidFileTypes { get; }
        public virtual bool ServerOnly => false;
        public abstract bool ProcessByScheduler { get; }

        public virtual string GetDetailsBeforeSync()
        {
            return null;
        }

        public abstract string GetDetailsAfterSync();

        /// <summary>
        /// If Process throws, QueryProcessTime keeps its earlier value.
        /// </summary>
        public virtual void ProcessUsing([NotNull] IConnection connection) {
            var sw = Stopwatch.StartNew();
            Process(connection);
            sw.Stop();
            QueryProcessTime = sw.Elapsed;
        }

        /// <summary>
        /// zzz writes the offset with a colon, as in +10:00.
        /// </summary>
        protected const string DateTimeOffsetFormat = "yyyy-MM-ddTHH:mm:sszzz";
        protected const string DateOnlyFormat = "yyyy-MM-dd";
        protected abstract void Process([NotNull] IConnection connection);

        public override string ToString() {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
