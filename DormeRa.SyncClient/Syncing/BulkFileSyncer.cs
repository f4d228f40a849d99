using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncClient.Properties;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncClient.Syncing
{
	/// <summary>
	/// Syncs a set of links one after another, allowing only one bulk run at a time and waiting for
	/// each file's sync to finish before the next starts.
	/// </summary>
	internal static class BulkFileSyncer
	{
		private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
		private class Item
		{
			[NotNull]
			public ILink Link { get; set; }
			[CanBeNull]
			public Action<ILink> OnComplete { get; set; }
		}

		public delegate void BulkSyncCompleteHandler(Status status, string message);

		/// <summary>
		/// Occurs when the Bulk Syncing process has completed - triggered in both a Successful and Unsuccesful outcome.
		/// </summary>
		public static event BulkSyncCompleteHandler BulkSyncComplete;

		private static void OnBulkSyncComplete(Status status, string message)
		{
			var handler = BulkSyncComplete;
			if (handler != null)
			{
				handler(status, message);
			}
		}

		public delegate void BulkSyncStartedHandler(int fileCount);

		/// <summary>
		/// Occurs when the Bulk Syncing process has be initiated.
		/// </summary>
		public static event BulkSyncStartedHandler BulkSyncStarted;

		private static void OnBulkSyncStarted(int fileCount)
		{
			var handler = BulkSyncStarted;
			if (handler != null)
			{
				handler(fileCount);
			}
		}

		public static readonly object LockingObject;
		public static bool InProgress { get; private set; }
		private static readonly AutoResetEvent WaitHandle;

		static BulkFileSyncer()
		{
			LockingObject = new object();
			WaitHandle = new AutoResetEvent(false);

			FileSyncer.SyncComplete += SyncComplete;
		}

		public static void Queue([NotNull] IEnumerable<ILink> links, [CanBeNull] Action<ILink> onComplete)
		{
			if (links == null)
			{
				throw new ArgumentNullException("links");
			}
			// Checking and setting InProgress under one lock means two callers cannot both start a
			// bulk sync.
			lock (LockingObject)
			{
				if (InProgress)
				{
					throw new InvalidOperationException("Unable to start a bulk sync while one already in progress.");
				}
				// While a single-file sync is running, the request is retried every 100 ms on a
				// pool thread; a failure on retry is only logged, never thrown to the caller.
				if (FileSyncer.InProgress)
				{
					ThreadPool.QueueUserWorkItem(
						x =>
						{
							try
							{
								Thread.Sleep(100);
								Queue(links, onComplete);
							}
							catch (Exception ex)
							{
								Logger.ErrorException("Queue()", ex);
							}
						});
					return;
				}
				InProgress = true;
			}
			// The bulk run starts only from the version check callback, so InProgress stays true
			// until that callback runs.
			AutoUpdate.VersionCheck.CheckAndDownload(() => StartSyncInBackground(links, onComplete), false);
		}

		private static void StartSyncInBackground(IEnumerable<ILink> links, Action<ILink> onComplete)
		{
			// Links sharing a DataSource are synced once; the first one in the input order is
			// kept.
			var queue =
				new Queue<Item>(
					links.Select(x => new Item {Link = x, OnComplete = onComplete})
						.DistinctBy(x => x.Link.DataSource)
						.ToArray());
			OnBulkSyncStarted(queue.Count);
			// With nothing to sync, the complete event still fires so listeners see every started
			// run end.
			if (queue.Count <= 0)
			{
				InProgress = false;
				OnBulkSyncComplete(Status.Info, "Sync queue had no items.");
				return;
			}
			ThreadPool.QueueUserWorkItem(x => Background(queue));
		}

		private static void Background(Queue<Item> items)
		{
			try
			{
				// Clears any signal left from an earlier sync so the first WaitOne waits for this
				// run's own file.
				WaitHandle.Reset();
				while (items.Count > 0)
				{
					var i = items.Dequeue();
					var startTime = DateTime.Now;
					while (FileSyncer.InProgress)
					{
						// Returns without running the rest of the queue; the finally block still
						// clears InProgress.
						if (DateTime.Now - startTime > Settings.Default.BulkSyncTimeout)
						{
							OnBulkSyncComplete(Status.Error, "Timeout waiting on previous file to stop syncing.");
							return;
						}
						Thread.Sleep(100);
					}
					using (var connection = i.Link.GetConnection())
					{
						FileSyncer.Start(true, connection);
						// Released by SyncComplete, which only signals while a bulk run is in
						// progress. The finished sync stops itself once its SyncComplete handlers
						// have run, and the wait above for the next file lasts until it has: a Stop
						// here let the next file start first, and that late Stop then disposed the
						// next file's connection and ended its sync.
						WaitHandle.WaitOne();
					}
					if (i.OnComplete != null)
					{
						// Called only after the connection is disposed.
						i.OnComplete(i.Link);
					}
				}
				OnBulkSyncComplete(Status.Success, "Sync queue complete.");
			}
			catch (Exception ex)
			{
				Logger.ErrorException("Background Sync", ex);
				OnBulkSyncComplete(Status.Error, "Sync queue failure: " + ex.Message);
			}
			finally
			{
				InProgress = false;
			}
		}

		private static void SyncComplete(SyncEventArgs args)
		{
			if (!InProgress)
				return;
			WaitHandle.Set();
		}
	}
}
