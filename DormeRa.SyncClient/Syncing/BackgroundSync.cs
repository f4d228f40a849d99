/*
 * Runs one sync of a given company file outside the normal UI flow, then ends the process with an
 * exit code: 1 when the file is missing, 0 on success, and 2 on a failed sync or a timeout. A
 * failsafe on a pool thread exits the process if the configured timeout passes. Otherwise this
 * thread blocks until FileSyncer raises SyncComplete, then tears down and exits.
 */
using System;
using System.IO;
using System.Threading;

namespace DormeRa.SyncClient.Syncing
{
	static class BackgroundSync
	{
		static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

		public static void SyncFile(string file)
		{
			if (!File.Exists(file))
			{
				Logger.Debug($"Unable to locate qbw file to sync: {file}");
				Environment.Exit(1);
			}
			// Started before the sync so that a sync which never completes still ends the process.
			KillAppAfterTimeout(file);
			
			Logger.Debug($"Syncing qbw file: {file}");
			AutoUpdate.VersionCheck.BypassAllChecks = true;

			var failure = false;
			// This only marks the run as failed; the process still waits for SyncComplete before
			// it exits.
			FileSyncer.WeltebexConnectionError += (message) => { Logger.Debug($"Failure connecting to weltebex servers: {message}"); failure = true; };
			FileSyncer.SyncStarting += () => Logger.Debug("Obtained event for sync starting");
			FileSyncer.QbConnectionObtained += args => Logger.Debug($"Obtained connection ({args.Status}): {args.Message}");
			FileSyncer.QueryComplete += (args) =>
			{
				Logger.Debug($"Query complete ({args.Status}): #{args.QueriesCompleted} {args.Message}");
			};
			var waitHandle = new AutoResetEvent(false);
			FileSyncer.SyncComplete += (args) =>
			{
				if (args.Status == Status.Error)
				{
					failure = true;
				}
				Logger.Debug($"Sync complete ({args.Status}): {args.Message}");
				waitHandle.Set();
			};
			// The context (and its tray icon) is made on this thread, which outlives the sync and
			// removes the icon before the exit below; left to Mono's finalizer at exit, the icon
			// talks to the closed X connection and the process ends with 255.
			var context = SyncClientContext.Instance;
			FileSyncer.Start(true, new QuickBooks.QbIConnection(file));

			waitHandle.WaitOne();
			// Closing runs on a pool thread so it cannot block the exit, and it gets at most the
			// five-second sleep below before the process ends.
			ThreadPool.QueueUserWorkItem(unused => QuickBooks.QbConnection.CloseConnection());
			Thread.Sleep(TimeSpan.FromSeconds(5));
			context.Dispose();
			if (!failure)
			{
				Logger.Debug($"Completed syncing qbw file: {file}");
				Environment.Exit(0);
			}
			else
			{
				Logger.Debug($"Failed syncing qbw file: {file}");
				Environment.Exit(2);
			}
		}

		private static void KillAppAfterTimeout(string file)
		{
			ThreadPool.QueueUserWorkItem(unused =>
			{
				var timeout = SyncClientSettings.Instance.BackgroundSyncTimeout;
				Thread.Sleep(timeout);
				var message =
					$"Failed syncing qbw file: {file}.  Timeout failsafe after {timeout}, this timeout can be modified by Sync Client Setting: Background Sync Timeout.";
				Logger.Debug(message);
				Environment.Exit(2);
			});
		}
	}
}
