namespace DormeRa.SyncScheduleShared
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Text;

	/// <summary>
	/// Wire format of one controller message: a 4-byte little-endian length of the rest, then the
	/// MessageType as a 4-byte integer, the argument count as a 4-byte integer and each argument
	/// as a length-prefixed UTF-8 string (BinaryWriter.Write(string)) in invariant culture.
	/// </summary>
	public static class MessageConfiguration
	{
		public static byte[] Encode(MessageType messageType, params object[] args)
		{
			using (var body = new MemoryStream())
			{
				using (var writer = new BinaryWriter(body, Encoding.UTF8, true))
				{
					writer.Write((int)messageType);
					writer.Write(args.Length);
					foreach (var arg in args)
					{
						writer.Write(Convert.ToString(arg, CultureInfo.InvariantCulture) ?? string.Empty);
					}
				}

				var message = new byte[4 + body.Length];
				BitConverter.GetBytes((int)body.Length).CopyTo(message, 0);
				body.ToArray().CopyTo(message, 4);
				return message;
			}
		}
	}
}
