/*
 * Builds a new sync key by writing UTF-8 lines into memory and hashing them with SHA-512. The
 * lines are the data source, a random number, a fixed string, the current time with offset and a
 * new Guid. GenerateGuid just returns a fresh Guid.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using MelreNex.CyleBex.Shared;
using SharedUtility = MelreNex.CyleBex.Shared.SharedUtility;

namespace DormeRa.SyncClient.ExternalConnections
{
    public static class FileIdUtility
    {
        public static string GenerateSyncKey(string dataSource)
        {
            using (MemoryStream ms = new MemoryStream())
            using (StreamWriter writer = new StreamWriter(ms, Encoding.UTF8))
            {
                writer.WriteLine(dataSource);
                // ReSharper disable once PossibleNullReferenceException
                writer.WriteLine(SharedUtility.ThreadLocalRandom.NextDouble());
                writer.WriteLine("858A160C-0008-4A6E-8996-1C2E7C7AB9C6");
                writer.WriteLine(DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:ss.ffffzzz"));
                writer.WriteLine(Guid.NewGuid());
                writer.Flush();

                // Rewinds the stream, since hashing from the end would read no bytes.
                ms.Seek(0, SeekOrigin.Begin);

                using (SHA512Managed hasher = new SHA512Managed())
                {
                    // The 64-byte hash becomes 128 uppercase hex characters once the dashes are
                    // removed.
                    return BitConverter.ToString(hasher.ComputeHash(ms)).Replace("-", "");
                }
            }
        }

        public static Guid GenerateGuid()
        {
            return Guid.NewGuid();
        }
    }
}
