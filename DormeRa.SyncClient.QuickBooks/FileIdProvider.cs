/*
 * Stores and reads a company file's identifier as two company-level custom fields that are tagged
 * with one fixed owner ID, exchanging qbXML over the session passed to the constructor. Reading
 * checks the field definitions first and then reads the company's current values. Writing and
 * clearing first add any missing definitions, then read the current values, and finally send only
 * the Add, Mod or Del requests that are needed. Every request goes through ProcessRequest, which
 * serializes a document built by GetXml, sends it over the session and parses the reply. Any
 * status code that is not accepted raises InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using JetBrains.Annotations;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncClient.QuickBooks
{
    public class FileIdProvider
    {
        /// <summary>
        /// Every definition, value, query and delete carries this owner ID, so only fields created
        /// under it are seen or changed.
        /// </summary>
        private const string OwnerGuid = "{BD926404-D37D-4cf5-929E-8212DF092937}";
        /// <summary>
        /// The integer field holds the numeric id. The guid field holds one string of the form
        /// "guid|key", which GetCurrentFileId splits apart again.
        /// </summary>
        private const string IntDataExtName = "MLFileID";
        private const string GuidDataExtName = "MLFileGuid";

        /// <summary>
        /// Every request from this class is sent on this session, so it must already be open when
        /// any public method is called.
        /// </summary>
        private readonly QbSession _qbSession;

        public FileIdProvider(QbSession qbSession)
        {
            _qbSession = qbSession;
        }

        /// <summary>
        /// Returns null when no definitions exist for the owner, or when the integer field is
        /// missing or zero. It returns an id-only FileId when the guid or key part is absent.
        /// </summary>
        [CanBeNull]
        public FileId GetCurrentFileId()
        {
            // Checks the definitions first so that a file which never had the fields defined
            // returns null without sending a company query.
            if (!GetDefinedDataExts().Any())
                return null;

            var results = GetCurrentDataExts();
            var id = 0;
            var syncGuid = Guid.Empty;
            string syncKey = null;

            foreach (var dataExt in results)
            {
                // The switch compares names exactly and case-sensitively. Fields with any other
                // name are ignored, and the locals keep their defaults.
                switch (dataExt.DataExtName)
                {
                    case IntDataExtName:
                        // A value that does not parse throws. A stored "0" parses, but it still
                        // ends in a null result further down.
                        if (!int.TryParse(dataExt.ValueText, out id))
                            throw new InvalidOperationException($"Unable to parse DataExtName={dataExt.DataExtName}, DataExtValue={dataExt.ValueText}");
                        break;
                    case GuidDataExtName:
                        {
                            // For example, "G|K" gives parts G and K. "G" alone or "G|K|X" gives
                            // the wrong part count and throws, as does a G that is not a valid
                            // Guid.
                            var parts = dataExt.ValueText.Split('|');
                            if (parts.Count() != 2 || !Guid.TryParse(parts[0], out syncGuid))
                                throw new InvalidOperationException($"Unable to parse DataExtName={dataExt.DataExtName}, DataExtValue={dataExt.ValueText}");
                            syncKey = parts[1];
                            break;
                        }
                }
            }

            // Zero here covers both a missing integer field and a stored zero.
            if (id == 0)
                return null;

            // For example, if the guid field is absent, syncGuid stays Empty. A value of "G|"
            // leaves syncKey empty. In both cases only the number is returned.
            if (syncGuid == Guid.Empty || string.IsNullOrEmpty(syncKey))
            {
                // legacy
                return new FileId(id);
            }
            return new FileId(id, syncGuid, syncKey);
        }

        public void PlaceFileId([NotNull] FileId fileId)
        {
            if (fileId == null) throw new ArgumentNullException(nameof(fileId));

            // Values can only be added to defined fields, so any missing definitions are added
            // first.
            DefineDataExt();

            // The company query is sent here once. The lookup below enumerates the parsed result
            // once per required field without sending more requests.
            var currentDataExts = GetCurrentDataExts();

            var xdoc = GetXml(
                //<DataExtAddRq>
                //  <DataExtAdd>
                //     <OwnerID>GUID</OwnerID>
                //     <DataExtName>NAME</DataExtName>
                //     <OtherDataExtType>Company</OtherDataExtType>
                //     <DataExtValue>VALUE</DataExtValue>
                //  </DataExtAdd>
                //</DataExtAddRq>

                new[]
                {
                    new DataExt {DataExtName = GuidDataExtName, DataExtType = "STR255TYPE", ValueText = $"{fileId.Guid}|{fileId.SyncKey}"},
                    new DataExt {DataExtName = IntDataExtName, DataExtType = "INTTYPE", ValueText = $"{fileId.Id}"}
                }
                .Select(requiredDataExt =>
                {
                    // Names are matched ignoring case, while values are compared ordinally. For
                    // example, if the integer field already reads "42" and only the guid part
                    // changed, the result is a single Mod request for the guid field.
                    var currentDataExt = currentDataExts.FirstOrDefault(x => string.Equals(requiredDataExt.DataExtName, x.DataExtName, StringComparison.OrdinalIgnoreCase));
                    return new { requiredDataExt, currentDataExt };
                })
                .Where(x => x.currentDataExt == null || !string.Equals(x.currentDataExt.ValueText, x.requiredDataExt.ValueText, StringComparison.Ordinal))
                .Select(x => new { x, requestType = x.currentDataExt == null ? "Add" : "Mod" })
                .Select(x => new XElement($"DataExt{x.requestType}Rq",
                    new XElement($"DataExt{x.requestType}",
                        new XElement("OwnerID", OwnerGuid),
                        new XElement("DataExtName", x.x.requiredDataExt.DataExtName),
                        new XElement("OtherDataExtType", "Company"),
                        new XElement("DataExtValue", x.x.requiredDataExt.ValueText))))
                .ToArray());

            // If both fields already match, there is nothing to send.
            if (!xdoc.Root.Element("QBXMLMsgsRq").HasElements)
                return;
            // Any non-zero status code from the batch throws.
            var xStatus = QbxmlResponseHelper.GetStatus(ProcessRequest(xdoc), null);
            if (xStatus.Code != 0)
                throw new InvalidOperationException("Unable to add DataExt: " + xStatus.Message);
        }

        /// <summary>
        /// Deletes every value that the company query returns for this owner, whatever its name.
        /// The definitions themselves are kept.
        /// </summary>
        public void ClearFileId()
        {
            // Adds missing definitions first, just as PlaceFileId does. Each value read next then
            // gets its own DataExtDelRq.
            DefineDataExt();

            var xdoc = GetXml(
                //<DataExtDelRq>
                //  <DataExtDel>
                //     <OwnerID>GUID</OwnerID>
                //     <DataExtName>NAME</DataExtName>
                //     <OtherDataExtType>Company</OtherDataExtType>
                //  </DataExtDel>
                //</DataExtDelRq>

                GetCurrentDataExts()
                .Select(requiredDataExt => new XElement("DataExtDelRq",
                    new XElement("DataExtDel",
                        new XElement("OwnerID", OwnerGuid),
                        new XElement("DataExtName", requiredDataExt.DataExtName),
                        new XElement("OtherDataExtType", "Company"))))
                .ToArray());

            // A file without values has nothing to delete.
            if (!xdoc.Root.Element("QBXMLMsgsRq").HasElements)
                return;
            var xStatus = QbxmlResponseHelper.GetStatus(ProcessRequest(xdoc), null);
            if (xStatus.Code != 0)
                throw new InvalidOperationException("Unable to del DataExt: " + xStatus.Message);
        }

        /// <summary>
        /// Sends the definition query at once, because this is not an iterator method. Only the
        /// projection of the parsed response is deferred.
        /// </summary>
        private IEnumerable<DataExt> GetDefinedDataExts()
        {
            //<DataExtDefQueryRq>
            //  <OwnerID>GUID</OwnerID>
            //</DataExtDefQueryRq>
            var xdoc = GetXml(
                new XElement("DataExtDefQueryRq", 
                    new XElement("OwnerID", OwnerGuid)));
            var response = ProcessRequest(xdoc);

            var xStatus = QbxmlResponseHelper.GetStatus(response, null);
            // Status code 1 is treated as having no definitions, so an empty sequence is returned
            // instead of an exception.
            if (xStatus.Code == 1)
                return Enumerable.Empty<DataExt>();

            // Any other non-zero code throws, with the code and message included.
            if (xStatus.Code != 0)
                throw new InvalidOperationException($"Unable to query for DataExtRef ({xStatus.Code}): {xStatus.Message}");

            return response.XPathSelectElements(
                //<DataExtDefQueryRs>
                //  <DataExtDefRet>
                //    <OwnerID>GUID</OwnerID>
                //    <DataExtName>NAME</DataExtName>
                //    <DataExtType>ENUM</DataExtType>
                //  </DataExtDefRet>
                //</DataExtDefQueryRs>
                "/QBXML/QBXMLMsgsRs/DataExtDefQueryRs/DataExtDefRet")
                .Select(dataExtDefRet => new DataExt
                {
                    DataExtName = dataExtDefRet.Element("DataExtName").Value,
                    DataExtType = dataExtDefRet.Element("DataExtType").Value,
                });
        }

        private void DefineDataExt()
        {
            var existingDataExtRefs = GetDefinedDataExts();

            // Each required definition is kept only if no existing definition has the same name,
            // ignoring case. For example, if MLFileID is already defined, only MLFileGuid is
            // added.
            var xRq = new[]
                {
                    new DataExt {DataExtName = GuidDataExtName, DataExtType = "STR255TYPE"},
                    new DataExt {DataExtName = IntDataExtName, DataExtType = "INTTYPE"},
                }
                .Where(requiredDataExt => !existingDataExtRefs.Any(x => string.Equals(x.DataExtName, requiredDataExt.DataExtName, StringComparison.OrdinalIgnoreCase)))
                .Select(requiredDataExt => 
                new XElement("DataExtDefAddRq",
                    new XElement("DataExtDefAdd",
                        new XElement("OwnerID", OwnerGuid),
                        new XElement("DataExtName", requiredDataExt.DataExtName),
                        new XElement("DataExtType", requiredDataExt.DataExtType),
                        new XElement("AssignToObject", "Company"))))
                .ToArray();
            // When nothing is missing, no request is sent.
            if (xRq.Any())
            {
                var xdoc = GetXml(xRq);
                var xStatus = QbxmlResponseHelper.GetStatus(ProcessRequest(xdoc), null);
                // Code 3100 is accepted along with 0, and any other code throws.
                if (xStatus.Code != 0 && xStatus.Code != 3100)
                    throw new InvalidOperationException($"Unable to add DataExtRef ({xStatus.Code}): {xStatus.Message}");
            }
        }

        /// <summary>
        /// One company query limited to custom-field data for this owner. The request is sent
        /// eagerly, and only the mapping to DataExt is deferred.
        /// </summary>
        private IEnumerable<DataExt> GetCurrentDataExts()
        {
            var response = ProcessRequest(GetXml(
                //<CompanyQueryRq>
                //    <IncludeRetElement>DataExtRet</IncludeRetElement>
                //    <OwnerID>GUID</OwnerID>
                //</CompanyQueryRq>
                new XElement("CompanyQueryRq",
                    new XElement("IncludeRetElement", "DataExtRet"),
                    new XElement("OwnerID", OwnerGuid))));

            var xStatus = QbxmlResponseHelper.GetStatus(response, null);
            // Unlike the definition query, every non-zero code here throws, including 1.
            if (xStatus.Code != 0)
                throw new InvalidOperationException(string.Format("Unable to get CompanyQuery ({0}): {1}", xStatus.Code, xStatus.Message));

            return response.XPathSelectElements(
                //<CompanyQueryRs>
                //  <CompanyRet>
                //    <DataExtRet>
                //      <OwnerID>GUID</OwnerID>
                //      <DataExtName>NAME</DataExtName>
                //      <DataExtType>ENUM</DataExtType>
                //      <DataExtValue>VALUE</DataExtValue>
                //    </DataExtRet>
                //  </CompanyRet>
                //</CompanyQueryRs>
                "/QBXML/QBXMLMsgsRs/CompanyQueryRs/CompanyRet/DataExtRet")
                .Select(dataExtRet => new DataExt {
                    DataExtName = dataExtRet.Element("DataExtName").Value,
                    DataExtType = dataExtRet.Element("DataExtType").Value,
                    ValueText = dataExtRet.Element("DataExtValue").Value
                });
        }

        /// <summary>
        /// Serializes the request, sends the string through the session and parses the reply string
        /// into a document.
        /// </summary>
        private XDocument ProcessRequest(XDocument xdoc)
        {
            var requestString = XmlToString(xdoc);
            var responseString = _qbSession.ProcessRequest(requestString);
            return XDocument.Parse(responseString);
        }

        /// <summary>
        /// Wraps the given elements in the version 9.0 envelope with onError set to stopOnError.
        /// Called with no elements, it leaves QBXMLMsgsRq empty, and the HasElements checks rely on
        /// this to skip sending.
        /// </summary>
        private static XDocument GetXml(params XElement[] xElements)
        {
            return new XDocument(
                new XDeclaration("1.0", "UTF-8", null),
                new XProcessingInstruction("qbxml", "version=\"9.0\""),
                new XElement("QBXML",
                    new XElement("QBXMLMsgsRq",
                        new XAttribute("onError", "stopOnError"),
                        xElements)));
        }

        private static string XmlToString(XDocument xdoc)
        {
            using (var utf8StringWriter = new Utf8StringWriter())
            {
                // DisableFormatting writes the document without added whitespace.
                xdoc.Save(utf8StringWriter, SaveOptions.DisableFormatting);

                return utf8StringWriter.ToString();
            }
        }

        /// <summary>
        /// A plain StringWriter reports UTF-16, which would be written into the XML declaration.
        /// Overriding Encoding makes the declaration say UTF-8.
        /// </summary>
        private class Utf8StringWriter : System.IO.StringWriter
        {
            public override System.Text.Encoding Encoding
            {
                get { return System.Text.Encoding.UTF8; }
            }
        }

        /// <summary>
        /// ValueText stays null for entries built from definitions. It is only filled from company
        /// query results or for values being written.
        /// </summary>
        private class DataExt
        {
            public string DataExtName { get; set; }
            public string DataExtType { get; set; }
            public string ValueText { get; set; }
        }
    }
}
