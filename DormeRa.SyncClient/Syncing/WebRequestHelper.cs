/*
 * Posts data over HTTP and reads protobuf responses. Both public methods get their request from
 * GetWebRequest, which sets the user agent, HTTP/1.0, a 30-minute timeout and write buffering. One
 * posts JSON text; the other posts a multipart form whose single file part holds protobuf data,
 * optionally compressed through a temporary file. A response with zero content length gives null;
 * otherwise the body is deserialized as T.
 */
namespace DormeRa.SyncClient.Syncing
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Net.Security;
	using System.Net.Sockets;
	using System.Text;
	using NLog;
	using Newtonsoft.Json.Linq;
	using ProtoBuf;
	using MelreNex.CyleBex.Shared;
	using SharedUtility = MelreNex.CyleBex.Shared.SharedUtility;

	public static class WebRequestHelper
	{
		private static readonly string UserAgent;

		static WebRequestHelper()
		{
			// The user agent is the product prefix followed by this assembly's version.
			UserAgent = "Weltebex-" + typeof(WebRequestHelper).Assembly.GetName().Version;
		}

        private static string _localIp;

		/// <summary>
		/// Calls to this are kept only in DEBUG builds; it takes the host's first IPv4 address, or
		/// null when there is none.
		/// </summary>
		[Conditional("DEBUG")]
		private static void SetLocalIp()
		{
			_localIp = Dns.GetHostEntry(Dns.GetHostName())
						.AddressList
						.Where(x => x.AddressFamily == AddressFamily.InterNetwork)
						.FirstOrDefault()
						?.ToString();
		}

		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public static T JsonPostProtobuf<T>(Uri postUrl, object postData, NetworkCredential credential = null) where T : class
		{
			var webRequest = GetWebRequest(postUrl);

			if (credential != null)
				webRequest.Credentials = credential;

			webRequest.ContentType = "text/json";
			webRequest.Method = "POST";

			using (var sw = new StreamWriter(webRequest.GetRequestStream()))
			{
				var dat = JObject.FromObject(postData).ToString();

				sw.Write(dat);
				sw.Flush();
				sw.Close();
				using (var r = (HttpWebResponse)webRequest.GetResponse())
				{
					// Only a length of exactly zero gives null; an unknown length of -1 still goes
					// to the deserializer.
					if (r.ContentLength == 0)
						return null;

					using (var ms = r.GetResponseStream())
					{
						var ret = Serializer.Deserialize<T>(ms);
						return ret;
					}
				}
			}
		}

		/// <summary>
		/// Closes the stream and deletes the file in separate try blocks, logging and swallowing
		/// each failure so cleanup never throws; the File.Exists check lets it run twice on the
		/// same file.
		/// </summary>
		private static void safeDeleteTempFile(FileStream pbStream, string tempFile)
		{

			try
			{
				if (pbStream != null)
				{
					pbStream.Close();
					pbStream.Dispose();
				}
			}
			catch (Exception e)
			{
				Logger.ErrorException("safeDeleteTempFile pbstream", e);
			}
			try
			{
				if (tempFile != null)
				{
					if (File.Exists(tempFile))
					{
						File.Delete(tempFile);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.ErrorException("safeDeleteTempFile tempfile", ex);
			}
		}

		public static T ProtobufPostToProtobuf<T>(Uri postUrl, object postData, bool shouldCompress, NetworkCredential credential = null) where T : class
		{
			// The boundary uses the current tick count in hex, so it changes with time from one
			// request to the next.
			var boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
			var boundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

			var webRequest = GetWebRequest(postUrl);

			if (credential != null)
				webRequest.Credentials = credential;

			webRequest.Method = "POST";
			// This is set after GetWebRequest, so it replaces the false value set by
			// AttachTimeoutValues.
			webRequest.KeepAlive = true;
			webRequest.ContentType = "multipart/form-data; boundary=" + boundary;

			using (var requestStream = webRequest.GetRequestStream())
			{
				requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);

				const string format = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
				// The server receives one file field named upload with the file name query.dat.
				var header = string.Format(format, "upload", "query.dat", "application/octet-stream");
				var headerBytes = Encoding.UTF8.GetBytes(header);
				requestStream.Write(headerBytes, 0, headerBytes.Length);

				if (!shouldCompress)
				{
					Serializer.Serialize(requestStream, postData);
				}
				else
				{
					FileStream pbStream = null;
					// With compression, the protobuf data is first written to a temporary file,
					// rewound, and then compressed into the request stream.
					var tempFile = Path.GetTempFileName();
					try
					{
						const FileAttributes attributes = FileAttributes.Encrypted | FileAttributes.NotContentIndexed | FileAttributes.Temporary;
						var fi = new FileInfo(tempFile);
						// Adds the encrypted, not-indexed and temporary flags to the file before
						// any data is written to it.
						fi.Attributes = fi.Attributes |= attributes;

						using (pbStream = new FileStream(tempFile, FileMode.Open))
						{
							Serializer.Serialize(pbStream, postData);
							// Rewinding is needed because serializing leaves the position at the
							// end, where the compressor would read nothing.
							pbStream.Seek(0L, SeekOrigin.Begin);
							using (var ms = SharedUtility.SevenZipHelper.Compress(pbStream))
							{
								ms.CopyTo(requestStream);
							}
						}
					}
					catch (Exception e)
					{
						safeDeleteTempFile(pbStream, tempFile);
						throw e;
					}
					finally
					{
						safeDeleteTempFile(pbStream, tempFile);
					}
				}
				// The closing boundary ends with two extra dashes to mark the last part.
				var boundaryTrailerBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
				requestStream.Write(boundaryTrailerBytes, 0, boundaryTrailerBytes.Length);

				requestStream.Close();

				using (var r = (HttpWebResponse)webRequest.GetResponse())
				{
					if (r.ContentLength == 0)
						return null;

					using (var ms = r.GetResponseStream())
					{
						var ret = Serializer.Deserialize<T>(ms);
						return ret;
					}
				}
			}
		}

		private static HttpWebRequest GetWebRequest(Uri uri)
		{
			if (!string.IsNullOrEmpty(_localIp))
			{
				if (string.Equals(uri.Host, "localhost", StringComparison.OrdinalIgnoreCase) ||
					string.Equals(uri.Host, "127.0.0.1", StringComparison.Ordinal))
				{
					uri = new UriBuilder(uri) { Host = _localIp }.Uri;
				}
			}

			var webRequest = (HttpWebRequest)WebRequest.Create(uri);
			webRequest.UserAgent = UserAgent;

			// make sure the timeout won't cut off any work
			AttachTimeoutValues(webRequest);

			return webRequest;
		}

		private static void AttachTimeoutValues(HttpWebRequest webRequest)
		{
			webRequest.KeepAlive = false;
			// 30 minutes is 1,800,000 ms, which leaves room for long uploads and long server work.
			webRequest.Timeout = (int)TimeSpan.FromMinutes(30).TotalMilliseconds;
			webRequest.ProtocolVersion = HttpVersion.Version10;
			// Buffers the body in memory before sending, so its length is known when the request
			// goes out.
			webRequest.AllowWriteStreamBuffering = true;
		}
	}
}
