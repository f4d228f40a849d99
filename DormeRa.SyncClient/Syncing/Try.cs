namespace DormeRa.SyncClient.Syncing
{
	using System;
	using System.Diagnostics;
	using System.Threading;
	using NLog;
	using MelreNex.CyleBex.Shared;
	using SharedUtility = MelreNex.CyleBex.Shared.SharedUtility;

	/// <summary>
	/// Runs a function and retries it after a randomised pause whenever it throws, logging the time
	/// each attempt took.
	/// </summary>
	public static class Try
	{
		public static T This<T>(Func<T> func, int until = 7, int wait = 2000)
		{
			var logger = LogManager.GetCurrentClassLogger();
			var attempt = 0;
			logger.Trace($"Starting web request for {func}");

			while (true)
			{
				var sw = Stopwatch.StartNew();
				sw.Start();
				try
				{
					logger.Trace($"Attempt {attempt}, timeout {wait}, name {func}");
					var result = func();
					sw.Stop();
					logger.Trace($"Request took {sw.ElapsedMilliseconds} ms, attempt {attempt}, timeout {wait}, name {func}");
					return result;
				}
				catch (Exception ex)
				{
					sw.Stop();
					logger.Trace($"Exception after {sw.ElapsedMilliseconds} ms attempt {attempt}, timeout {wait}, name {func}: {ex.Message}");
					logger.Error($"--->", ex);
					attempt++;

					// The attempt count rises per failure, so with the default of 7 the function
					// runs up to 8 times before the last exception is rethrown.
					if (attempt > until)
						throw;

					// Waits a random time between wait and wait plus 500 ms, about 2000 to 2500 ms
					// by default.
					Thread.Sleep(SharedUtility.ThreadLocalRandom.Next(wait, wait + 500));
				}
			}
		}
	}
}
