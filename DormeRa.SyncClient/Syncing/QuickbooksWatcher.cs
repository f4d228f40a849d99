/*
 * Polls every few seconds for processes named qbw32 or qbw owned by the current Windows user, and
 * exposes the last result as QuickbooksIsOpen.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using NLog;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace DormeRa.SyncClient.Syncing
{
	internal static class QuickbooksWatcher
	{
		private static readonly object LockingObject;

		private static readonly Timer Timer;

		private static readonly Logger Logger;

		/// <summary>
		/// Null until a check has run; keeps its last value while checking or syncing is turned
		/// off.
		/// </summary>
		private static bool? _qbwIsOpen;

		public static bool? QuickbooksIsOpen
		{
			get
			{
				bool? isOpen;
				lock (LockingObject)
				{
					isOpen = _qbwIsOpen;
				}
				return isOpen;
			}
			private set
			{
				lock (LockingObject)
				{
					_qbwIsOpen = value;
				}
			}
		}

		static QuickbooksWatcher()
		{
			LockingObject = new object();
			Logger = LogManager.GetCurrentClassLogger();
			Timer = new Timer(TimerCallback);
			// The timer is one-shot: the first check comes after 10 ms, then the callback re-arms
			// it in finally, so checks never overlap and each starts 6 seconds after the previous
			// one ends, even after a failure.
			Timer.Change(10, Timeout.Infinite);
		}

		private static void TimerCallback(object state)
		{
			try
			{
				bool checkForQbw32Processes = SyncClientSettings.Instance.CheckForQbw32Processes;
				bool enableSyncing = SyncClientSettings.Instance.EnableSyncing;
				if (!checkForQbw32Processes || !enableSyncing)
				{
					Logger.Trace(string.Format("TimerCallback no-op, Check:{0}, Syncing:{1}", checkForQbw32Processes, enableSyncing));
				}
				else
				{
					QuickbooksIsOpen = GetQuickbooksIsOpen();
				}
			}
			catch (Exception exception)
			{
				Logger.ErrorException("TimerCallback", exception);
			}
			finally
			{
				Timer.Change((int)TimeSpan.FromSeconds(6).TotalMilliseconds, Timeout.Infinite);
			}
		}

		private static bool GetQuickbooksIsOpen()
		{
			Process[] qbw32Processes = Process.GetProcessesByName("qbw32");
			Process[] qbwProcesses = Process.GetProcessesByName("qbw");
			Process[] processes = qbw32Processes.Concat(qbwProcesses).ToArray<Process>();
			bool isOpen = false;
			for (int i = 0; i < processes.Length; i++)
			{
				Process process = processes[i];
				// After a match, later processes are only disposed, not checked.
				if (!isOpen)
				{
					if (!WinApi.IsCurrentUserProcess(process.Id))
					{
						Logger.Trace(string.Format("Quickbooks Process {0} does not belong to current user", process.Id));
					}
					else
					{
						isOpen = true;
						Logger.Trace(string.Format("Quickbooks process {0} belongs to current user.", process.Id));
					}
				}
				// Every Process returned is disposed, whether or not it was checked.
				process.Dispose();
			}
			return isOpen;
		}
	}
}
