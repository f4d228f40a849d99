/*
 * Polls on a one-shot timer and starts a background sync when the client looks idle. Each tick
 * runs Heartbeat and then re-arms the timer. Heartbeat returns early when syncing is disabled,
 * another sync or link is running, the attempt delay hasn't passed, or the main window is active.
 * It then tries the next stored AccountRight link, and only if none starts does it check
 * QuickBooks. QuickBooks syncs when it is open and its window has been in front, or out of front,
 * long enough, or when the user has been idle long enough. The static timestamps persist between
 * ticks, so these durations are measured across polls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncService.Shared.Utility;
using DormeRa.SyncClient.AutoUpdate;
using DormeRa.SyncClient.MYOB.Connection;
using DormeRa.SyncClient.MYOB.Models;
using DormeRa.SyncClient.MYOB.Utility;
using DormeRa.SyncClient.Linking;
using DormeRa.SyncClient.QuickBooks;
using static MelreNex.CyleBex.Shared.SharedUtility.WinApi;


namespace DormeRa.SyncClient.Syncing
{
	public class IdleWatcher
	{
		private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
		private static readonly IdleWatcher Instance = new IdleWatcher();
		public static bool NeedExtraTimeAfterLinking = false;

		private readonly Timer _timer;

		/// <summary>
		/// Set at load, so the first sync waits a full IdleAttemptDelay; it is updated only when a
		/// sync actually starts.
		/// </summary>
		private static DateTime _lastSyncAttempt = DateTime.Now;
		private static DateTime? _lastQbwInactiveTime;
		private static DateTime? _lastQbwActiveTime;
		/// <summary>
		/// Null means reload from storage on the next AccountRight attempt; an emptied queue is
		/// reset to null so the stored links are cycled again.
		/// </summary>
		private static Queue<MyobLink> _availableLinks;

		public static void Start()
		{
			StartInstance(Instance);
		}

		protected static void StartInstance(IdleWatcher instance)
		{
			// The period is Infinite, so the timer fires once and each callback must re-arm it
			// itself.
			instance._timer.Change(Convert.ToInt32(SyncClientSettings.Instance.IdleSyncPolling.TotalMilliseconds),
				Timeout.Infinite);
		}

		protected IdleWatcher()
		{
			_timer = new Timer(TimerCallback);
		}

		private void TimerCallback(object state)
		{
			try
			{
				if (NeedExtraTimeAfterLinking == false)
				{
					Heartbeat();
				}
			}
			catch (Exception ex)
			{
				Logger.ErrorException("Unhandled error in heartbeat()", ex);
			}
			finally
			{
				// While this flag is set, the tick skips Heartbeat, clears the flag, and waits
				// 900000 ms (15 minutes) instead of the polling interval.
				if (NeedExtraTimeAfterLinking)
				{
					NeedExtraTimeAfterLinking = false;
					_timer.Change(900000, Timeout.Infinite);
				}
				else
				{
					_timer.Change(Convert.ToInt32(SyncClientSettings.Instance.IdleSyncPolling.TotalMilliseconds), Timeout.Infinite);
				}
			}
		}

		protected virtual void Heartbeat()
		{
			if (SyncClientSettings.Instance.EnableSyncing == false || SyncClientSettings.Instance.IdleSyncing == false
			    || SyncClientSettings.Instance.IdleAttemptDelay == TimeSpan.Zero)
			{
				Logger.Trace("Idle sync disabled.");
				return;
			}
			if (FileSyncer.InProgress || BulkFileSyncer.InProgress || FileLinker.InProgress )
			{
				Logger.Trace("Sync in progress, skipping idle sync check.");
				return;
			}
			var idleAttemptDelay = SyncClientSettings.Instance.IdleAttemptDelay;
			if (DateTime.Now - _lastSyncAttempt < idleAttemptDelay)
				return;
			var mainForm = SyncClientContext.Instance.SyncClientForm;
			if (mainForm != null)
			{
				var mainFormIsActive = false;
				// Focus is read on the UI thread; no sync starts while the main window is the
				// active window, whichever of its controls has the focus.
				mainForm.Invoke(
					() => { mainFormIsActive = System.Windows.Forms.Form.ActiveForm == mainForm; });
				if (mainFormIsActive)
				{
					return;
				}
			}
			// Short-circuits: when an AccountRight link starts, QuickBooks is not checked on this
			// tick.
			if (SyncAccountRight() || SyncQuickBooks())
			{
				_lastSyncAttempt = DateTime.Now;
			}
		}

		private static bool SyncQuickBooks()
		{
			if (QuickbooksWatcher.QuickbooksIsOpen == false)
			{
				Logger.Info("Quickbooks is not open, skipping.");
				return false;
			}

			var idleSyncTime = SyncClientSettings.Instance.IdleSyncTime;
			var quickBooksActiveTimeSync = SyncClientSettings.Instance.QuickBooksActiveTimeSync;
			var quickBooksInactiveTimeSync = SyncClientSettings.Instance.QuickBooksInactiveTimeSync;

			// A zero threshold disables that trigger. Example: with QuickBooksActiveTimeSync at 5
			// minutes, the QuickBooks window must be seen in front on two polls at least 5 minutes
			// apart.
			var isActive = quickBooksActiveTimeSync > TimeSpan.Zero && GetQuickbooksActiveTime() >= quickBooksActiveTimeSync;
			var isIdle = quickBooksInactiveTimeSync > TimeSpan.Zero && GetQuickbooksInactiveTime() >= quickBooksInactiveTimeSync;
			var isRegularIdle = idleSyncTime > TimeSpan.Zero && GetUserIdleTime() >= idleSyncTime;
			if (!(isActive || isRegularIdle || isIdle))
			{
				return false;
			}

			// Both timers restart after a sync, so the next trigger needs fresh observations.
			_lastQbwActiveTime = null;
			_lastQbwInactiveTime = null;
			Logger.Info("Kicking off idle sync.");
			FileSyncer.Start(false, new QbIConnection(null));
			return true;
		}

		private static bool SyncAccountRight()
		{
			if (_availableLinks == null)
			{
				LoadMyobQueue();
			}
			// Example: three links start three syncs, one per eligible tick; the fourth attempt
			// finds the queue empty and returns false, and the one after that reloads.
			if (_availableLinks.IsEmpty())
			{
				_availableLinks = null;
				return false;
			}
			var link = NextMyobLink();
			if (link != null)
			{
				FileSyncer.Start(false, new MyobConnection(link));
				return true;
			}
			return false;
		}

		private static TimeSpan GetQuickbooksInactiveTime()
		{
			// The first poll that sees QuickBooks out of front records the time and returns zero;
			// later polls return the time since then until QuickBooks comes back to the front.
			if (!IsQuickbooksActiveWindow())
			{
				if (_lastQbwInactiveTime == null)
				{
					_lastQbwInactiveTime = DateTime.Now;
				}
				else
				{
					return DateTime.Now - _lastQbwInactiveTime.Value;
				}
			}
			else
			{
				_lastQbwInactiveTime = null;
			}
			return TimeSpan.Zero;
		}

		private static TimeSpan GetQuickbooksActiveTime()
		{
			if (IsQuickbooksActiveWindow())
			{
				if (_lastQbwActiveTime == null)
				{
					_lastQbwActiveTime = DateTime.Now;
				}
				else
				{
					return DateTime.Now - _lastQbwActiveTime.Value;
				}
			}
			else
			{
				_lastQbwActiveTime = null;
			}
			return TimeSpan.Zero;
		}

		private static TimeSpan GetUserIdleTime()
		{
			LASTINPUTINFO inputInfo = new WinApi.LASTINPUTINFO()
			{
				cbSize = WinApi.LASTINPUTINFO.SizeOf,
				dwTime = 0
			};

			if (GetLastInputInfo(ref inputInfo))
				return TimeSpan.FromMilliseconds(unchecked((uint)Environment.TickCount - inputInfo.dwTime));
			return TimeSpan.Zero;
		}

		private static bool IsQuickbooksActiveWindow()
		{
			var windowHwnd = GetForegroundWindow();
			if (windowHwnd == IntPtr.Zero)
			{
				return false;
			}
			GetWindowThreadProcessId(windowHwnd, out var activeProcessId);
			using (var activeProcess = Process.GetProcessById((int)activeProcessId))
			{
				var result = string.Equals(
					activeProcess.ProcessName,
					"qbw32",
					StringComparison.OrdinalIgnoreCase);
				if (!result)
					result = string.Equals(
						activeProcess.ProcessName,
						"qbw",
						StringComparison.OrdinalIgnoreCase);
				return result;
			}
		}

		public static void LoadMyobQueue()
		{
			_availableLinks = new Queue<MyobLink>(new MyobLinkPersister().AllMyobLinks());
		}

		[CanBeNull]
		public static MyobLink NextMyobLink()
		{
			// Returns null instead of throwing when the queue is empty; it assumes LoadMyobQueue
			// has already run.
			return _availableLinks.IsEmpty() ? null : _availableLinks.Dequeue();
		}
	}
}
