// Stand-in for the sync schedule controller (the server that schedules syncs on other machines is not
// rebuilt): `mono SyncScheduleController.exe [port] [log file]` (default 8733 and SyncScheduleController.log
// beside the exe) listens on 127.0.0.1, reads each message of the client's MessageConfiguration wire format
// (4-byte little-endian length of the rest, int MessageType, int argument count, BinaryWriter strings)
// and writes one line per message to stdout and the log file. A connection whose first message is not
// Authenticate is logged as refused and closed. It runs until Enter or Ctrl+C (or until killed).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SyncScheduleController
{
	public static class Controller
	{
		static readonly string[] Types = { "?", "Authenticate", "BeginSync", "UpdateSync", "RemoveOrg" };
		static readonly object LogLock = new object();
		static string _logFile;

		public static int Main(string[] args)
		{
			var port = args.Length > 0 ? int.Parse(args[0]) : 8733;
			_logFile = args.Length > 1 ? args[1]
				: Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyncScheduleController.log");
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Log("listening on 127.0.0.1:" + port + ", log " + _logFile);
			new Thread(() => Accept(listener)) { IsBackground = true }.Start();
			if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
			listener.Stop();
			return 0;
		}

		static void Accept(TcpListener listener)
		{
			while (true)
			{
				var client = listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		static void Serve(TcpClient client)
		{
			var peer = client.Client.RemoteEndPoint.ToString();
			using (client)
			using (var reader = new BinaryReader(client.GetStream(), Encoding.UTF8))
			{
				var user = (string)null;
				try
				{
					while (true)
					{
						byte[] lengthBytes = reader.ReadBytes(4);
						if (lengthBytes.Length == 0) break;
						if (lengthBytes.Length < 4) throw new EndOfStreamException();
						var body = new BinaryReader(new MemoryStream(reader.ReadBytes(BitConverter.ToInt32(lengthBytes, 0))), Encoding.UTF8);
						var type = body.ReadInt32();
						var values = new string[body.ReadInt32()];
						for (var i = 0; i < values.Length; i++) values[i] = body.ReadString();
						var name = type > 0 && type < Types.Length ? Types[type] : "type " + type;
						if (user == null && type != 1)
						{
							Log(peer + " refused " + name + ": not authenticated");
							break;
						}
						if (type == 1) user = values.FirstOrDefault() ?? "";
						Log(peer + " " + user + " " + name + "(" + string.Join(", ", values.Select(v => "\"" + v + "\"")) + ")");
					}
				}
				catch (EndOfStreamException)
				{
					Log(peer + " message cut short");
				}
				catch (IOException e)
				{
					Log(peer + " " + e.Message);
				}
				Log(peer + " closed");
			}
		}

		static void Log(string line)
		{
			line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + line;
			lock (LogLock)
			{
				Console.WriteLine(line);
				File.AppendAllText(_logFile, line + Environment.NewLine);
			}
		}
	}
}
