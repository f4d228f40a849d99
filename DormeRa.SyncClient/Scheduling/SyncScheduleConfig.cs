namespace DormeRa.SyncClient.Scheduling
{
	using System;
	using System.IO;
	using System.Linq;

	/// <summary>
	/// Locates and parses the shared file that names the scheduling server.
	/// </summary>
	public class SyncScheduleConfig
	{
		/// <summary>
		/// Falls back to the legacy "Weltebex.web" folder whenever the current file is missing, even
		/// if the legacy file is missing too.
		/// </summary>
		private static string ServerConfigFile
		{
			get
			{
				var allUsersRootDir = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
				var expectedPath = Path.Combine(allUsersRootDir, "Weltebex", "SyncControllerServer.config");
				if (!File.Exists(expectedPath))
				{
					var legacyPath = Path.Combine(allUsersRootDir, "Weltebex.web", "SyncControllerServer.config");
					return legacyPath;
				}

				return expectedPath;
			}
		}

		/// <summary>
		/// Returns null when no config file exists, so callers can treat scheduling as unavailable.
		/// </summary>
		public static SyncScheduleConfig TryGet()
		{
			return File.Exists(ServerConfigFile)
				? new SyncScheduleConfig()
				: null;
		}

		private SyncScheduleConfig()
		{
			try
			{
				////where the first line is "hostname:port"
				////and the optional second line can contain something like "DisableSyncButton"
				var lines = File.ReadAllLines(ServerConfigFile)
								.Where(l => l != null)
								.Select(l => l.Trim())
								.Where(l => !String.IsNullOrWhiteSpace(l))
								.ToArray();

				// The first non-blank line must be "host:port". A missing port or a non-numeric
				// port fails, and is rethrown with the file path.
				var serverInfo = lines[0].Split(':');
				ServerAddress = serverInfo[0];
				ServerPort = int.Parse(serverInfo[1]);

				// Any second non-blank line disables the sync button, whatever its text says.
				DisableSyncButton = lines.Length > 1;
			}
			catch (Exception e)
			{
				throw new Exception("Unable to get sync server info from: " + ServerConfigFile +
									", please contact your local network administrator.", e);
			}
		}

		public string ServerAddress { get; private set; }

		public int ServerPort { get; private set; }

		public bool DisableSyncButton { get; private set; }
	}
}
