/*
 * Publishes the server's current sync client build for auto-update as XML.
 * GetCurrentInformationObject maps the client exe and setup exe paths to disk. It takes the
 * version from the exe and a SHA-1 hash of the setup file. GetCurrentInformationString serializes
 * that once and caches it. FromInformation reads such XML back, and GetHash lets a caller check a
 * downloaded setup against Hash.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Xml;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace DormeRa.SyncService.Shared.AutoUpdate
{
    [Serializable]
    public class VersionInformation
    {
        public const string SyncClientRawFiles = "/SyncClient/RawFiles";
        public const string SyncClientExe = "/SyncClient/RawFiles/DorraNex.exe";
        public const string SyncClientSetupExe = "/SyncClient/DorraNexSetup.exe";
        /// <summary>
        /// With no indentation and no newline handling, the serialized object comes out as one
        /// unbroken line of XML.
        /// </summary>
        public static readonly XmlWriterSettings XmlWriterSettings = new XmlWriterSettings {
            ConformanceLevel = ConformanceLevel.Document,
            Indent = false,
            Encoding = Encoding.Unicode,
            NewLineHandling = NewLineHandling.None,
            NewLineOnAttributes = false
        };

        public ModuleVersion Version { get; set; }
        public string Url { get; set; }
        public string InstallParameters { get; set; }
        public string Hash { get; set; }

        /// <summary>
        /// This is set only after a successful build, so a null result from missing files is
        /// retried on the next call; once set, it is returned unchanged for the life of the
        /// process.
        /// </summary>
        private static string _currentInformation = null;
        public static string GetCurrentInformationString()
        {
            if (_currentInformation != null)
                return _currentInformation;

            var info = GetCurrentInformationObject();
            if (info == null)
                return null;

            _currentInformation = info.ToXmlString();
            return _currentInformation;
        }

        public string ToXmlString()
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, XmlWriterSettings))
            {
                var xmlSerializer = new XSerializer<VersionInformation>();
                xmlSerializer.Serialize(writer, this);
            }

            return builder.ToString();
        }

        public static VersionInformation GetCurrentInformationObject()
        {
            System.Version version;
            string hash;
            // A new Page supplies Server.MapPath to resolve the site-relative paths into physical
            // file paths.
            using (var page = new Page())
            {
                var exeFile = page.Server.MapPath(SyncClientExe);
                var setupExe = page.Server.MapPath(SyncClientSetupExe);
                // Both files must exist; otherwise null is returned and no version is published.
                if (!File.Exists(exeFile) || !File.Exists(setupExe))
                    return null;

                // The version comes from the assembly metadata of the raw exe, while the hash
                // covers the setup exe that Url points to.
                version = AssemblyName.GetAssemblyName(exeFile).Version;
                hash = GetHash(setupExe);
            }

            return new VersionInformation {
                Version = version,
                Url = SyncClientSetupExe,
                InstallParameters = string.Empty,
                Hash = hash
            };
        }

        public static string GetHash(string filename)
        {
            using (var file = File.OpenRead(filename))
            {
                return GetHash(file);
            }
        }

        public static string GetHash(Stream stream)
        {
            using (var sha1 = SHA1.Create())
            {
                var hash = sha1.ComputeHash(stream);
                // Each byte becomes two lowercase hex digits, so 0x0A gives "0a" and the 20-byte
                // SHA-1 digest yields a 40-character string.
                return hash.Aggregate(new StringBuilder(), (builder, h) => builder.Append(h.ToString("x2"))).ToString();
            }
        }

        public static VersionInformation FromInformation(Stream currentInformation)
        {
            return new XSerializer<VersionInformation>().Deserialize(currentInformation);
        }

        public override string ToString()
        {
            return string.Format("Hash={0}, Params={1}, Url={2}, Version={3}", Hash, InstallParameters, Url, Version);
        }
    }
}
