/*
 * Sends a QBXML request through a QbSession and returns the parsed response, raising an exception
 * when the response carries an error status. The request is serialized once to a single-line UTF-8
 * string, and the same string is resent on each retry. Only status 1000 is retried, with a 15
 * second pause, for up to max1000s attempts in total. Status 3120 raises
 * MissingQuickBooksClassException, and every other error, including a 1000 that uses up its
 * attempts, is logged and raised as a plain Exception.
 */
using System;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.XPath;
using NLog;
using DormeRa.SyncClient.QuickBooks;

namespace DormeRa.SyncService.Shared.Quickbooks.Utility
{
    public static class QbSessionExtension
    {
        /// <summary>
        /// Reports UTF-8 so XDocument.Save writes encoding="utf-8" in the XML declaration instead
        /// of the UTF-16 that a StringWriter reports by default.
        /// </summary>
        private class Utf8StringWriter : System.IO.StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }

        public static XDocument ProcessRequest(this QbSession session, Qbxml qbxml, int max1000s = 1)
        {
            return ProcessRequest(session, qbxml.Xdoc, max1000s);
        }

        public static XDocument ProcessRequest(this QbSession session, XDocument xdoc, int max1000s = 1)
        {
            string xml;
            using (var stringWriter = new Utf8StringWriter())
            {
                xdoc.Save(stringWriter, SaveOptions.DisableFormatting);
                xml = stringWriter.ToString();
            }
            var try1000 = 1;
            XDocument xdocResp = null;
            XElement statusCheck = null;
            do
            {
                xdocResp = XDocument.Parse(session.ProcessRequest(xml));
                // Takes only the first element marked with Error severity, so other severities are
                // handed back to the caller unchanged.
                statusCheck = xdocResp.XPathSelectElement("//QBXML/QBXMLMsgsRs/*[@statusSeverity='Error']");
                if (statusCheck != null)
                {
                    var statusCode = statusCheck.Attribute("statusCode").Value;
                    if (statusCode == "1000")
                    {
                        LogManager.GetCurrentClassLogger().Error(String.Format("Status Code 1000 returned by QuickBooks.  Try number {0}", try1000));

                        if (try1000 < max1000s)
                        {
                            Thread.Sleep(15000);
                            // continue jumps to the while test, which increments try1000. With
                            // max1000s = 3, attempts 1 and 2 sleep and retry, and a 1000 on
                            // attempt 3 falls through to the generic throw below.
                            continue;
                        }
                    }

                    if (statusCode == "3120")
                    {
                        throw new DormeRa.SyncService.Shared.Quickbooks.CustomExceptions.MissingQuickBooksClassException(statusCheck.Attribute("requestID").Value, String.Format("QBXML Error ({0}): {1}", statusCheck.Attribute("statusCode"), statusCheck.Attribute("statusMessage")));
                    }
                    else
                    {
                        var exceptionMessage = String.Format("QBXML Error ({0}): {1}", statusCheck.Attribute("statusCode"), statusCheck.Attribute("statusMessage"));
                        LogManager.GetCurrentClassLogger().Fatal(exceptionMessage);
                        throw new Exception(exceptionMessage);
                    }
                }
            } while (statusCheck != null && try1000++ < max1000s);

            return xdocResp;
        }

    }
}
