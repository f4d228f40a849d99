/*
 * Asks the company file for its active classes, reading only each class's list identifier and full
 * name, turns each returned class element into a ClassDTO and hands the set to a connector keyed
 * by the file's GUID. The scheduler processes this query. After a sync, the details text reports
 * the count and names held in the Classes collection.
 */
using CyleBex.GeneralLedgerSDK.Connectors;
using NLog;
using MelreNex.CyleBex.Shared.SharedExtensions;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Quickbooks.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
    [DataContract]
    public class ClassesQuery : QuickbooksQuery
    {
        #region Public Methods
        public override bool ProcessByScheduler { get { return true; } }
        public override string GetDetailsAfterSync()
        {
            // An empty, non-null collection still takes the second branch and yields "Classes
            // obtained (0): ".
            if (Classes == null)
                return "No classes found";

            return $"Classes obtained ({Classes.Count}): {string.Join(", ", Classes.Select(x => x.FullName))}";
        }

        protected override Qbxml GetQbxml()
        {
            var classQuery = new XElement("ClassQueryRq",
                new XElement("ActiveStatus", "ActiveOnly"),
                new XElement("IncludeRetElement", "ListID"),
                new XElement("IncludeRetElement", "FullName"));

            return new Qbxml(classQuery);
        }

        public void ProcessJEClasses(QbIConnection qbIConnection)
        {
            try
            {
                // The request runs here, but the conversion to ClassDTO is lazy and happens while
                // SendClasses enumerates, so errors from either step land in this try.
                var classes = GetClasses(qbIConnection);
                var qbClasses = new QBDClassesConnector();
                qbClasses.SendClasses(qbIConnection.GetFileId().Guid.ToString(), classes);
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the caller gets no signal that the
                // classes were not sent.
                var log = LogManager.GetCurrentClassLogger();
                log.ErrorException("Caught trying to get all classes from file for Journal Entries", ex);
            }
        }

        IEnumerable<ClassDTO> GetClasses(QbIConnection qbIConnection)
        {
            // If the response holds no ClassRet elements, the sequence is empty rather than null.
            var resclasses = qbIConnection.QbSession.ProcessRequest(GetQbxml(), 5).
                            XPathSelectElements("//QBXML/QBXMLMsgsRs/ClassQueryRs/ClassRet").
                            Select(x => new ClassDTO(x.ElementValue("FullName"), x.ElementValue("ListID"), false));

            return resclasses;
        }

        #endregion
    }
}
