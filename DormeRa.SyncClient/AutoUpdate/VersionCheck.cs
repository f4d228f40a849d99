using System;
using System.Threading;
using JetBrains.Annotations;
using NLog;
using DormeRa.SyncClient.Properties;

namespace DormeRa.SyncClient.AutoUpdate
{
	/// <summary>
	/// Serialises update checks so only one check-and-download runs at a time; a call made while
	/// one is in progress gets its callback when that check ends.
	/// </summary>
	internal static class VersionCheck
	{
		private static readonly object LockingObject = new object();
		private static readonly Logger Logger        = LogManager.GetCurrentClassLogger();

		private static bool _inProgress;
		// Callbacks of the calls made while a check runs: the sync or sign-in that asked waits on it.
		private static Action _waiting;
		public static  bool BypassAllChecks = false;

		public static void CheckAndDownload([CanBeNull] Action onComplete, bool force = false)
		{
			// The flag is tested and set under the lock so two callers cannot both pass; a caller
			// that finds a check running leaves its callback to run when that check ends.
			lock (LockingObject)
			{
				if (_inProgress)
				{
					_waiting += () => SafeExecute(onComplete);
					return;
				}
				_inProgress = true;
			}

			// A forced check skips the bypass and does not record the check time.
			if (!force)
			{
				if (BypassAllChecks)
				{
					if (onComplete != null)
						ThreadPool.QueueUserWorkItem(x => SafeExecute(onComplete));
					EndCheck();
					return;
				}
				Settings.Default.LastUpdateCheck = DateTime.Now;
				Settings.Default.Save();
			}

			ThreadPool.QueueUserWorkItem(x =>
			                             {
				                             // Whatever the outcome, the finally block clears the
				                             // flag and runs onComplete, wrapped so its exceptions
				                             // are logged, not thrown.
				                             CheckSyncVersion(() => SafeExecute(onComplete), force);
			                             });
		}

		/// <summary>
		/// Clears the flag under the lock and runs the callbacks left while the check ran.
		/// </summary>
		private static void EndCheck()
		{
			Action waiting;
			lock (LockingObject)
			{
				_inProgress = false;
				waiting = _waiting;
				_waiting = null;
			}
			if (waiting != null)
				ThreadPool.QueueUserWorkItem(x => waiting());
		}

		private static void SafeExecute(Action action)
		{
			try
			{
				action?.Invoke();
			}
			catch (Exception e)
			{
				Logger.ErrorException("SafeExecute()", e);
			}
		}

		private static void CheckSyncVersion(Action onComplete, bool force)
		{
			try
			{
				using (var versionCheck = new DormeRa.SyncService.Shared.AutoUpdate.VersionCheck(new Uri(Settings.Default.ServerUrl)))
				{
					if (!force && !versionCheck.GetUpdateRequired())
					{
						return;
					}

					// The download waits on this handle, so progress and error handlers are
					// attached before it starts.
					using AutoResetEvent waitHandle = new AutoResetEvent(false);

					if (!versionCheck.DownloadUpdate(true, waitHandle, null))
					{
						return;
					}

					// The tray icon and main form close before the update form takes over this
					// thread's message loop. They belong to the UI thread and are closed there (under
					// Mono a window touched from another thread waits forever for its X events); with no
					// UI thread taken yet they are closed here.
					(AutoUpdateForm.UiThread ?? new SynchronizationContext()).Send(x =>
					{
						SyncClientContext.Instance.WeltebexNotifyIcon.Dispose();
						if (SyncClientContext.Instance.SyncClientForm != null)
						{
							SyncClientContext.Instance.SyncClientForm.Close();
						}
					}, null);

					var updateForm = new AutoUpdateForm();

					versionCheck.DownloadProgress += updateForm.UpdateProgress;
					versionCheck.DownloadError += ex =>
					{
						updateForm.SetText(@"Error downloading update: " + ex.Message);
					};
					updateForm.SetText("Downloading DorraNex update");
					waitHandle.Set();

					// Blocks this pool thread until the update form closes.
					System.Windows.Forms.Application.Run(updateForm);
				}
			}
			finally
			{
				EndCheck();
				onComplete?.Invoke();
			}
		}
	}
}
