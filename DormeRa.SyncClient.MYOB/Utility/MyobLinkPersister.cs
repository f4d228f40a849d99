/*
 * Stores MYOB link records in one XML file under the user's ApplicationData folder, one Link
 * element per location id. Every public method takes a single static lock and then loads the whole
 * file fresh, or starts from an empty Root when the file is absent. CreateOrUpdate edits that
 * in-memory document and saves all of it back. Passwords go through Protect on write and Unprotect
 * on read, so the file only ever holds them as DPAPI-encrypted Base64 tied to the current Windows
 * user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.MYOB.Models;

namespace DormeRa.SyncClient.MYOB.Utility
{
    /// <summary>
    /// Keeps the MYOB links, one per location, in ApplicationData\Weltebex\MyobLinks.xml. The MYOB
    /// password is stored encrypted for the current user (DPAPI).
    /// </summary>
    public class MyobLinkPersister
    {
        /// <summary>
        /// Static, so every instance shares it. It only serialises access inside this process, not
        /// between processes that open the same file.
        /// </summary>
        private static readonly object FileLock = new object();

        public IEnumerable<MyobLink> AllMyobLinks()
        {
            lock (FileLock)
            {
                // ToList runs ToLink, including decryption, while the lock is held. A lazy Select
                // would run after the lock is released.
                return Load().Root.Elements("Link").Select(ToLink).ToList();
            }
        }

        public MyobLink GetForLocation(int locationId)
        {
            lock (FileLock)
            {
                var element = FindLocation(Load(), locationId);
                return element == null ? null : ToLink(element);
            }
        }

        /// <summary>
        /// Replaces the link held for the model's location, or adds it.
        /// </summary>
        public void CreateOrUpdate(MyobLink model)
        {
            lock (FileLock)
            {
                var xdoc = Load();
                // Matching on LocationId means an update rewrites the first Link for that location
                // instead of appending a second one.
                var element = FindLocation(xdoc, model.LocationId);
                if (element == null)
                {
                    element = new XElement("Link");
                    xdoc.Root.Add(element);
                }

                // ReplaceAll removes all old children first, so any element not written here is
                // lost on update. model.FileId must be non-null. The Guid is written in its string
                // form, which ToLink reads back with Guid.Parse.
                element.ReplaceAll(
                    new XElement("LocationId", model.LocationId),
                    new XElement("FileId",
                        new XElement("Id", model.FileId.Id),
                        new XElement("Guid", model.FileId.Guid),
                        new XElement("SyncKey", model.FileId.SyncKey)),
                    new XElement("FilePath", model.FilePath),
                    new XElement("Driver", model.Driver),
                    new XElement("MyobUsername", model.MyobUsername),
                    new XElement("MyobPassword", Protect(model.MyobPassword)));

                var file = GetXmlFile();
                // Load never creates the folder, so the first save needs this. CreateDirectory
                // does nothing when the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                xdoc.Save(file);
            }
        }

        private static MyobLink ToLink(XElement element)
        {
            var fileId = element.Element("FileId");
            // The explicit int casts throw when LocationId or Id is missing, and Guid.Parse throws
            // on a missing or malformed Guid. Absent string elements just become null, except
            // MyobPassword, which Unprotect cannot decode when null.
            return new MyobLink
            {
                LocationId = (int)element.Element("LocationId"),
                FileId = new FileId((int)fileId.Element("Id"), Guid.Parse((string)fileId.Element("Guid")), (string)fileId.Element("SyncKey")),
                FilePath = (string)element.Element("FilePath"),
                Driver = (string)element.Element("Driver"),
                MyobUsername = (string)element.Element("MyobUsername"),
                MyobPassword = Unprotect((string)element.Element("MyobPassword"))
            };
        }

        private static XElement FindLocation(XDocument xdoc, int locationId)
        {
            // The int cast throws if any Link lacks LocationId, so one malformed entry breaks
            // lookups for every location.
            return xdoc.Root.Elements("Link").FirstOrDefault(x => (int)x.Element("LocationId") == locationId);
        }

        private static XDocument Load()
        {
            var file = GetXmlFile();
            // With no file, readers get an empty list or null, and the first CreateOrUpdate
            // creates the file.
            return File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("Root"));
        }

        private static string GetXmlFile()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Weltebex", "MyobLinks.xml");
        }

        private static string Protect(SecureString password)
        {
            // A null password is stored as the encryption of an empty string, so it reads back as
            // an empty SecureString, not null.
            var plain = "";
            if (password != null)
            {
                IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(password);
                try
                {
                    plain = Marshal.PtrToStringUni(ptr);
                }
                finally
                {
                    // The unmanaged copy is zeroed and freed even if PtrToStringUni throws.
                    Marshal.ZeroFreeGlobalAllocUnicode(ptr);
                }
            }

            // CurrentUser scope with no extra entropy: only the same Windows user can decrypt the
            // value.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(plain), null, DataProtectionScope.CurrentUser));
        }

        private static SecureString Unprotect(string protectedPassword)
        {
            var password = new SecureString();
            // Uses the same scope and UTF-8 encoding as Protect. A value protected under another
            // user fails with a CryptographicException.
            foreach (var c in Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(protectedPassword), null, DataProtectionScope.CurrentUser)))
            {
                password.AppendChar(c);
            }

            // The returned password cannot be changed by callers.
            password.MakeReadOnly();
            return password;
        }
    }
}
