using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using DormeRa.SyncClient.QuickBooks;

namespace DormeRa.SyncClient.Linking.QuickbooksAsFolder
{
    /// <summary>
    /// Replays numbered files named "N - response.xml" in order, one file for each request. The
    /// request text itself is never looked at.
    /// </summary>
    internal class SessionFromFolder : QbSession
    {
        private readonly string _qbxmlFolder;
        private readonly double _multiplier;
        private int _queryCount;

        public SessionFromFolder(string qbxmlFolder, double multiplier)
        {
            _qbxmlFolder = qbxmlFolder;
            _multiplier = multiplier;
            // Starts the counter just before the first file holding HostQueryRs, so that the first
            // request gets that file. For example, if it is in file 2, the counter starts at 1.
            _queryCount = GetHostQueryRs() - 1;
        }

        private int GetHostQueryRs()
        {
            // Only files 1 to 9 are searched. A file missing before the match makes XDocument.Load
            // throw instead of skipping it.
            for (var i = 1; i < 10; i++)
            {
                var response = GetResponseXml(i, false);
                if (response.XPathSelectElement("//HostQueryRs") != null)
                {
                    return i;
                }
            }
            throw new Exception("Unable to find HostQueryRs");
        }

        public override string ProcessRequest(string request)
        {
            _queryCount++;
            // The recording also holds the file id lookups that GetFileId made during the sync (the
            // GL and classes queries ask for it). Connection answers GetFileId from the config, so
            // each lookup's two responses (DataExtDefQueryRs, then the company's DataExtRet) are
            // passed over.
            while (GetResponseXml(_queryCount, false).XPathSelectElement("//DataExtDefQueryRs") != null)
            {
                _queryCount += 2;
            }
            var xdoc = GetResponseXml(_queryCount, true);

            using (var sw = new StringWriter())
            {
                using (XmlWriter xw = XmlWriter.Create(sw))
                {
                    xdoc.WriteTo(xw);
                }
                return sw.GetStringBuilder().ToString();
            }
        }

        private XDocument GetResponseXml(int count, bool useMultiplier)
        {
            var fn = GetResponseFilename(count);
            var xdoc = XDocument.Load(fn);

            if (!useMultiplier)
            {
                return xdoc;
            }

            // Every ColData value that parses as a double is multiplied; for example "10" with a
            // multiplier of 1.5 becomes 15. Values that do not parse as numbers stay unchanged.
            // qbXML numbers are culture-invariant, so they are parsed that way ("1500.00" is not
            // 150000 where the decimal mark is a comma).
            var values = xdoc.Descendants("ColData").Select(x => x.Attribute("value")).Where(x => x != null);
            foreach (var value in values)
            {
                var dbl = 0.0;
                if (double.TryParse(value.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dbl))
                {
                    dbl = dbl * _multiplier;
                    value.SetValue(dbl);
                }
            }
            
            return xdoc;
        }

        private string GetResponseFilename(int count)
        {
            return Path.Combine(_qbxmlFolder, string.Format("{0} - response.xml", count));
        }
    }
}
