/*
 * Builds a QBXML request document made of an XML declaration, a qbxml processing instruction
 * carrying the version, and a QBXML root whose QBXMLMsgsRq element holds the added requests.
 * Several instances can be merged into one, and ToString renders the result as indented UTF-8
 * text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace DormeRa.SyncService.Shared.Quickbooks.Utility {
    public class Qbxml {
        private const string QbxmlVersion = "9.0";
        public readonly XDocument Xdoc;

        private readonly XElement QbxmlMsgsRq;

        /// <summary>
        /// Gathers the requests of each given instance, in order, into a new document set to Stop.
        /// LINQ to XML clones elements that already have a parent, so the source documents keep
        /// theirs.
        /// </summary>
        public Qbxml(IEnumerable<Qbxml> toCombine) : this(toCombine.SelectMany(x => x.QbxmlMsgsRq.Elements())) { }
        public Qbxml(IEnumerable<XElement> requestElement) : this(requestElement.ToArray()) { }
        public Qbxml(params XElement[] requestElements) : this(OnError.Stop) {
            Add(requestElements);
        }

        public Qbxml(OnError onError = OnError.Stop) {
            QbxmlMsgsRq = new XElement("QBXMLMsgsRq",
                new XAttribute("onError", onError == OnError.Continue ? "continueOnError" : "stopOnError"));

            Xdoc = new XDocument(
                new XDeclaration("1.0", "UTF-8", null),
                new XProcessingInstruction("qbxml", string.Format("version=\"{0}\"", QbxmlVersion)),
                new XElement("QBXML", QbxmlMsgsRq)
            );
        }

        public void Add(XElement request) {
            QbxmlMsgsRq.Add(request);
        }

        public void Add(params XElement[] requests) {
            Add((IEnumerable<XElement>) requests);
        }

        public void Add(IEnumerable<XElement> requests) {
            foreach (var request in requests) {
                Add(request);
            }
        }

        private string BuildRequest(SaveOptions saveOptions) {
            using (var writer = new Utf8StringWriter()) {
                Xdoc.Save(writer, saveOptions);
                return writer.ToString();
            }
        }

        public override string ToString() {
            return BuildRequest(SaveOptions.None);
        }

        /// <summary>
        /// A plain StringWriter reports UTF-16, which XDocument.Save would write into the
        /// declaration; this makes it read UTF-8.
        /// </summary>
        private class Utf8StringWriter : StringWriter {
            public override Encoding Encoding => Encoding.UTF8;
        }

        /// <summary>
        /// Continue is 0, so default(OnError) is Continue, while the constructor defaults to Stop.
        /// </summary>
        public enum OnError {
            Continue = 0,
            Stop = 1
        }
    }
}
