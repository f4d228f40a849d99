/*
 * Reads the status code, message and severity attributes of one response element in a qbXML reply
 * into a QbxmlStatus.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace DormeRa.SyncClient.QuickBooks
{
    public class QbxmlStatus
    {
        public string Message;
        public int Code;

        public enum StatusSeverity { Info, Warning, Error }
        public StatusSeverity Severity;
    }

    public static class QbxmlResponseHelper
    {
        public static QbxmlStatus GetStatus(XDocument xdoc, string queryRsName = null)
        {
            // Throws NullReferenceException if the QBXML or QBXMLMsgsRs element, the named
            // response or one of the three attributes is missing. Without queryRsName, it takes
            // the first child, and an empty QBXMLMsgsRs makes First throw.
            var msgsRs = xdoc.Element("QBXML").Element("QBXMLMsgsRs");
            XElement firstResponse = queryRsName == null
                ? msgsRs.Elements().First()
                : msgsRs.Element(queryRsName);

            // Severity is matched ignoring case, so "warning" gives Warning; any other word
            // throws, as does a code that isn't an integer.
            return new QbxmlStatus
                        {
                            Code = int.Parse(firstResponse.Attribute("statusCode").Value),
                            Message = firstResponse.Attribute("statusMessage").Value,
                            Severity =
                                (QbxmlStatus.StatusSeverity)
                                Enum.Parse(typeof(QbxmlStatus.StatusSeverity),
                                           firstResponse.Attribute("statusSeverity").Value, true),
                        };
        }
    }
}
