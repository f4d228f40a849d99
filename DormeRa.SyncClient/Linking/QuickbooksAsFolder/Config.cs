/*
 * Every call loads the whole XML document and finds the Location element whose LocationId child
 * matches; updates then save the whole document back. GetConfig turns that element into a Model,
 * or returns a Model holding only the location id when nothing matches. Update adds any missing
 * Location or FileId element before setting child values, so reading and then updating one
 * location leaves a single element. After Wipe, the next read starts from an empty Root.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using MelreNex.CyleBex.Shared;
using MelreNex.CyleBex.Shared.SharedExtensions;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncClient.Linking.QuickbooksAsFolder
{
    /// <summary>
    /// Stores the folder-replay settings for each location in a single XML file under
    /// ApplicationData\Weltebex.
    /// </summary>
    internal static class Config
    {
        public static void Wipe()
        {
            var file = GetXmlFile();
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Stored values are parsed with no fallback, so an Id, Guid or Multiplier that does not
        /// parse makes this throw.
        /// </summary>
        public static Model GetConfig(int locationId)
        {
            var xdoc = GetXDocument();
            var location = GetElementForLocation(xdoc, locationId);
            if (location == null)
            {
                // With no saved element, every property except LocationId keeps its default, so
                // Multiplier is 0 until Update has run for this location.
                return new Model()
                {
                    LocationId = locationId
                };
            }

            var fileId = new FileId(int.Parse(location.Element("FileId").ElementValue("Id")), Guid.Parse(location.Element("FileId").ElementValue("Guid")), location.Element("FileId").ElementValue("SyncKey"));
            var locationIdAsInt = int.Parse(location.ElementValue("LocationId"));
            var locationName = location.ElementValue("LocationName");
            // SetElementValue writes the value in the invariant culture (XmlConvert), so it is parsed
            // in that culture too: "1.5" must not read back as 15 where the decimal mark is a comma.
            var multiplier = double.Parse(location.ElementValue("Multiplier"), CultureInfo.InvariantCulture);
            var sourceQuickbooksFile = location.ElementValue("SourceQuickbooksFile");
            var result = new Model()
            {
                FileId = fileId,
                LocationId = locationIdAsInt,
                LocationName = locationName,
                Multiplier = multiplier,
                SourceQuickbooksFile = sourceQuickbooksFile
            };
            return result;
        }

        public static void Update(Model model)
        {
            var xdoc = GetXDocument();
            // The lookup uses model.LocationId, so a model with a changed id adds a new Location
            // element instead of renaming the old one.
            var location = GetElementForLocation(xdoc, model.LocationId);
            if (location == null)
            {
                location = new XElement("Location");
                xdoc.Root.Add(location);
            }

            var fileId = location.Element("FileId");
            if (fileId == null)
            {
                fileId = new XElement("FileId");
                location.Add(fileId);
            }
            // SetElementValue replaces an existing child of the same name, so repeated updates do
            // not add duplicate children.
            fileId.SetElementValue("Id", model.FileId.Id);
            fileId.SetElementValue("Guid", model.FileId.Guid);
            fileId.SetElementValue("SyncKey", model.FileId.SyncKey);
            location.SetElementValue("LocationId", model.LocationId);
            location.SetElementValue("LocationName", model.LocationName);
            location.SetElementValue("Multiplier", model.Multiplier);
            location.SetElementValue("SourceQuickbooksFile", model.SourceQuickbooksFile);
            Save(xdoc);
        }

        /// <summary>
        /// A missing file gives an in-memory document with an empty Root. Reads then find no
        /// location, and the first Update creates the file when it saves.
        /// </summary>
        private static XDocument GetXDocument()
        {
            var fn = GetXmlFile();
            if (File.Exists(fn))
            {
                return XDocument.Load(fn);
            }
            
            return new XDocument(new XDeclaration("1.0", "utf-8", "yes")
                                 , new XElement("Root")
                                 );

        }

        private static string GetXmlFile()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Weltebex", "QuickbooksAsFolder.xml");
        }

        private static XElement GetElementForLocation(XDocument xdoc, int locationId)
        {
            // The XPath matches a LocationId element by its text: location 7 gives
            // /Root/Location/LocationId[.='7'], and that element's parent Location is returned. If
            // two elements share an id, only the first in document order is used.
            const string xpath = "/Root/Location/LocationId[.='{0}']";
            var selected = xdoc.XPathSelectElement(string.Format(xpath, locationId));
            if (selected != null)
            {
                return selected.Parent;
            }
            return null;
        }

        private static void Save(XDocument xdoc)
        {
            xdoc.Save(GetXmlFile());
        }

        /// <summary>
        /// Carries settings between Config, the folder linker and Connection; Multiplier is the
        /// factor applied to numeric values in replayed responses.
        /// </summary>
        public class Model
        {
            public FileId FileId { get; set; }
            public int LocationId { get; set; }
            public string LocationName { get; set; }
            public string SourceQuickbooksFile { get; set; }
            public double Multiplier { get; set; }
        }
    }
}
