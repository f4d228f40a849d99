/*
 * Sends sync-schedule commands to the sync controller server over TCP, using the host and port
 * read by SyncScheduleConfig. TryGet stores the username in a static field shared by all
 * instances, so the most recent call decides who every connection authenticates as. Each public
 * operation opens a fresh connection, authenticates first, writes its encoded messages and then
 * closes the connection in a finally block, even when a send throws.
 */
namespace DormeRa.SyncClient.Scheduling
{
	using System;
	using System.Collections.Generic;
	using System.Net.Sockets;
	using MelreNex.CyleBex.Shared;
	using SharedUtility = MelreNex.CyleBex.Shared.SharedUtility;
	using DormeRa.SyncScheduleShared;

	public class SyncScheduleControllerConnection
	{
		private static string _username;

		private readonly string _hostname;
		private readonly int _port;
		private TcpClient _connection;

		public static SyncScheduleControllerConnection TryGet(string username)
		{
			_username = username;

			var config = SyncScheduleConfig.TryGet();
			return config == null
				? null
				: new SyncScheduleControllerConnection(config);
		}

		private SyncScheduleControllerConnection(SyncScheduleConfig config)
		{
			_hostname = config.ServerAddress;
			_port = config.ServerPort;
		}

		private void Connect()
		{
			// Closes any leftover client first, so each operation starts from exactly one new
			// socket.
			Disconnect();

			_connection = new TcpClient();
			_connection.Connect(_hostname, _port);

			SendAuthentication();
		}

		private void Disconnect()
		{
			if (_connection != null)
			{
				_connection.Close();
				_connection = null;
			}
		}

		/// <summary>
		/// Needs Connect to have run; the encoded bytes go straight to the stream and no reply is
		/// read.
		/// </summary>
		private void SendMessage(MessageType messageType, params object[] args)
		{
			var data = MessageConfiguration.Encode(messageType, args);
			_connection.GetStream()
						.Write(data, 0, data.Length);
		}

		private void SendAuthentication()
		{
			SendMessage(MessageType.Authenticate, _username, "");
		}

		public void AddSyncSchedules(IEnumerable<Tuple<int, string>> orgsAndFiles)
		{
			try
			{
				Connect();

				foreach (var orgsAndFile in orgsAndFiles)
				{
					var uncPath = SharedUtility.UncPath.Get(orgsAndFile.Item2);
					SendMessage(MessageType.BeginSync, orgsAndFile.Item1, uncPath);
					// Each file is announced with BeginSync and then UpdateSync, both carrying the
					// same org id and UNC path.
					SendMessage(MessageType.UpdateSync, orgsAndFile.Item1, uncPath, string.Empty);
				}
			}
			finally
			{
				Disconnect();
			}
		}

		public void RemoveSyncSchedules(IEnumerable<int> orgIds)
		{
			try
			{
				Connect();

				foreach (var orgId in orgIds)
					SendMessage(MessageType.RemoveOrg, orgId);
			}
			finally
			{
				Disconnect();
			}
		}
	}
}
