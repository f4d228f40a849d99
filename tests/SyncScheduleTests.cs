/*
 * Tests the client's link to the sync schedule controller. TryGet finds the controller's address
 * in a config file under ALLUSERSPROFILE, and a loopback TcpListener decodes the length-prefixed
 * messages the client sends. SetUp points ALLUSERSPROFILE at a fresh temporary folder and TearDown
 * restores it, so no real config is ever read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DormeRa.SyncClient.Scheduling;
using DormeRa.SyncScheduleShared;
using NUnit.Framework;

namespace DorraNex.Tests
{
    /// <summary>
    /// DorraNex's SyncScheduleControllerConnection against a listener on 127.0.0.1 named by a
    /// SyncControllerServer.config under a temporary ALLUSERSPROFILE.
    /// </summary>
    [TestFixture]
    public class SyncScheduleTests
    {
        /// <summary>
        /// _oldAllUsers may be null when the variable was unset; passing null back to
        /// SetEnvironmentVariable then removes the variable again.
        /// </summary>
        private string _allUsers, _oldAllUsers;

        [SetUp]
        public void TempAllUsersProfile()
        {
            _oldAllUsers = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
            _allUsers = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The Weltebex subfolder is created so a test can write SyncControllerServer.config
            // into it.
            Directory.CreateDirectory(Path.Combine(_allUsers, "Weltebex"));
            Environment.SetEnvironmentVariable("ALLUSERSPROFILE", _allUsers);
        }

        [TearDown]
        public void Restore()
        {
            Environment.SetEnvironmentVariable("ALLUSERSPROFILE", _oldAllUsers);
            Directory.Delete(_allUsers, true);
        }

        [Test]
        public void NoConfigMeansNoConnection()
        {
            // With no config file, TryGet returns null rather than throwing.
            Assert.IsNull(SyncScheduleControllerConnection.TryGet("alice"));
        }

        [Test]
        public void AddAndRemoveSendAuthenticateThenTheirMessages()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The config holds a single host:port line.
                File.WriteAllLines(Path.Combine(_allUsers, "Weltebex", "SyncControllerServer.config"), new[] { "127.0.0.1:" + port });
                var connection = SyncScheduleControllerConnection.TryGet("alice");
                var file = Path.Combine(_allUsers, "Company File.qbw");

                // Each call uses its own connection, which starts with Authenticate carrying the
                // user and an empty field. Each schedule then sends BeginSync followed by
                // UpdateSync with an empty trailing argument.
                connection.AddSyncSchedules(new[] { Tuple.Create(5, file), Tuple.Create(6, "Other.qbw") });
                CollectionAssert.AreEqual(new[]
                {
                    "Authenticate|alice|",
                    "BeginSync|5|" + file, "UpdateSync|5|" + file + "|",
                    "BeginSync|6|Other.qbw", "UpdateSync|6|Other.qbw|"
                }, Received(listener));

                // Removal sends RemoveOrg with only the id, after a fresh Authenticate.
                connection.RemoveSyncSchedules(new[] { 5 });
                CollectionAssert.AreEqual(new[] { "Authenticate|alice|", "RemoveOrg|5" }, Received(listener));
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion fails.
                listener.Stop();
            }
        }

        /// <summary>The messages of the next connection, read by the wire format until the client closes.</summary>
        private static List<string> Received(TcpListener listener)
        {
            var messages = new List<string>();
            // Each call accepts exactly one connection, so one list holds the messages of one
            // client call.
            using (var client = listener.AcceptTcpClient())
            using (var reader = new BinaryReader(client.GetStream()))
            {
                byte[] length;
                // Each message starts with a 4-byte length. The loop ends when fewer than 4 bytes
                // arrive, meaning the client has closed the connection.
                while ((length = reader.ReadBytes(4)).Length == 4)
                {
                    // BitConverter reads the length in the machine's byte order.
                    var body = new BinaryReader(new MemoryStream(reader.ReadBytes(BitConverter.ToInt32(length, 0))));
                    // A body holds an int message type, an int argument count, then that many
                    // strings in BinaryReader's length-prefixed form. They are joined with "|" for
                    // comparison.
                    var message = ((MessageType)body.ReadInt32()).ToString();
                    for (var count = body.ReadInt32(); count > 0; count--)
                        message += "|" + body.ReadString();
                    messages.Add(message);
                }
            }
            return messages;
        }
    }
}
