// Stand-in for QuickBooks Desktop's qbXML request processor (the COM class QBXMLRP2), which cannot
// be created under Mono. DormeRa.SyncClient.QuickBooks' QBXMLObjectFactory creates this class when the appSetting
// "QBRequestProcessorType" names it ("QuickBooks.Stub.RequestProcessor, QuickBooks.Stub").
//
// A company file is an XML document of this stand-in's own format (see Sample.qbw.xml): a root
// element holding the records QuickBooks would return, as qbXML *Ret elements (HostRet, CompanyRet,
// PreferencesRet, AccountRet, ClassRet, CustomerRet, JournalEntryRet, DataExtDefRet, ...), the
// company's DataExtRet values inside its CompanyRet, and report bodies as
// <Report type="BalanceSheetStandard"><ReportRet>...</ReportRet></Report>.
// BeginSession opens such a file (no path: the file last opened, at first the appSetting
// "QBCompanyFile" or Sample.qbw.xml beside this assembly). ProcessRequest answers each *Rq with one
// *Rs: a *QueryRq selects the matching *Ret records, a *ReportQueryRq the body of its report type
// (rows filtered by period, class and account type where the body has those columns), and *AddRq,
// DataExtModRq and DataExtDelRq change the document and save it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using DormeRa.SyncClient.QuickBooks;

namespace QuickBooks.Stub
{
    /// <summary>
    /// Imitates the qbXML request processor over an XML document instead of a QuickBooks company.
    /// BeginSession loads the file into a session under a new ticket and remembers its path for the
    /// next call that names no file. ProcessRequest hands each request to Answer, which sends
    /// reports to Report, queries to Query and adds, mods and deletes to Change, and gathers the
    /// replies. Queries and reports work on copies of the stored records, while changes edit the
    /// session's document in place, which ProcessRequest then saves whole. A failure inside a
    /// request becomes a status code on its reply; a bad ticket or XML that cannot be parsed throws
    /// COMException instead.
    /// </summary>
    public class RequestProcessor : IRequestProcessor4, IAuthPreferences, IAuthPreferences2
    {
        private static string _openFile = ConfigurationManager.AppSettings["QBCompanyFile"]
            ?? Path.Combine(Path.GetDirectoryName(typeof(RequestProcessor).Assembly.Location), "Sample.qbw.xml");

        // Report AccountTypeFilter values that differ from the AccountType of the accounts they cover.
        private static readonly Dictionary<string, string[]> AccountTypeFilters = new Dictionary<string, string[]>
        {
            { "CostOfSales", new[] { "CostOfGoodsSold" } },
            { "OrdinaryIncome", new[] { "Income" } },
            { "OrdinaryExpense", new[] { "Expense" } },
            { "CurrentLiability", new[] { "AccountsPayable", "CreditCard", "OtherCurrentLiability" } },
        };

        private readonly Dictionary<string, (string Path, XDocument Doc)> _sessions = new Dictionary<string, (string, XDocument)>();

        // There is no QuickBooks to connect to or to ask for authorisation: these only accept the call.
        public void OpenConnection2(string appID, string appName, QBXMLRPConnectionType connPref) { }
        public void PutIsReadOnly(bool isReadOnly) { }
        public void PutUnattendedModePref(QBXMLRPUnattendedModePrefType unattendedModePref) { }
        public void PutPersonalDataPref(QBXMLRPPersonalDataPrefType personalDataPref) { }
        public void PutAuthFlags(int authFlags) { }
        public IAuthPreferences AuthPreferences => this;

        public void CloseConnection() => _sessions.Clear();

        public string BeginSession(string qbFileName, QBFileMode reqFileMode)
        {
            var path = Path.GetFullPath(qbFileName ?? _openFile);
            XDocument doc;
            try
            {
                doc = XDocument.Load(path);
            }
            catch (Exception e) when (e is IOException || e is XmlException || e is UnauthorizedAccessException)
            {
                throw new COMException("Could not open the specified QuickBooks company data file: " + path, unchecked((int)0x80040403));
            }
            _openFile = path;
            var ticket = Guid.NewGuid().ToString("B");
            _sessions[ticket] = (path, doc);
            return ticket;
        }

        public void EndSession(string ticket) => _sessions.Remove(ticket);

        public string GetCurrentCompanyFileName(string ticket) => Session(ticket).Path;

        public string ProcessRequest(string ticket, string inputRequest)
        {
            var session = Session(ticket);
            XElement msgsRq;
            try
            {
                msgsRq = XDocument.Parse(inputRequest).Root?.Element("QBXMLMsgsRq");
            }
            catch (XmlException e)
            {
                throw Invalid(e.Message);
            }
            if (msgsRq == null)
                throw Invalid("QBXMLMsgsRq is missing.");

            var msgsRs = new XElement("QBXMLMsgsRs");
            foreach (var rq in msgsRq.Elements())
            {
                var rs = Answer(session.Doc, rq);
                msgsRs.Add(rs);
                if ((string)rs.Attribute("statusSeverity") == "Error" && (string)msgsRq.Attribute("onError") == "stopOnError")
                    break;
            }
            // The whole document is written back to the session's file after any request list
            // holding a request that is not a query, even when that request failed or was skipped
            // by stopOnError; QuickBooks itself has no such step and commits each successful
            // change to its company file.
            if (msgsRq.Elements().Any(rq => !rq.Name.LocalName.EndsWith("QueryRq")))
                session.Doc.Save(session.Path);
            return "<?xml version=\"1.0\" ?>" + new XElement("QBXML", msgsRs);
        }

        private (string Path, XDocument Doc) Session(string ticket)
        {
            if (ticket == null || !_sessions.TryGetValue(ticket, out var session))
                throw new COMException("The ticket parameter is invalid.", unchecked((int)0x80040402));
            return session;
        }

        private static COMException Invalid(string message)
        {
            return new COMException("QuickBooks found an error when parsing the provided XML text stream. " + message, unchecked((int)0x80040400));
        }

        private static XElement Answer(XDocument doc, XElement rq)
        {
            var name = rq.Name.LocalName;
            if (!name.EndsWith("Rq"))
                throw Invalid("Unknown request " + name);
            var kind = name.Substring(0, name.Length - 2);
            var rs = new XElement(kind + "Rs", rq.Attribute("requestID"));
            var code = 0;
            var message = "Status OK";
            try
            {
                rs.Add(kind.EndsWith("ReportQuery") ? Report(doc, rq)
                    : kind.EndsWith("Query") ? Query(doc, rq, kind.Substring(0, kind.Length - "Query".Length))
                    : new[] { Change(doc, rq, kind) });
                if (!rs.HasElements)
                {
                    code = 1;
                    message = "A query request did not find a matching object in QuickBooks";
                }
            }
            catch (StatusException e)
            {
                code = e.Code;
                message = e.Message;
            }
            // Every code above 1 is reported with severity Error here, while QuickBooks also
            // answers some codes with severity Warn.
            rs.Add(new XAttribute("statusCode", code), new XAttribute("statusSeverity", code > 1 ? "Error" : "Info"), new XAttribute("statusMessage", message));
            return rs;
        }

        private static IEnumerable<XElement> Query(XDocument doc, XElement rq, string kind)
        {
            var retNames = kind == "Entity" ? new[] { "CustomerRet", "VendorRet", "EmployeeRet", "OtherNameRet" } : new[] { kind + "Ret" };
            var listIds = Values(rq, "ListID");
            var fullNames = Values(rq, "FullName");
            var accountTypes = Values(rq, "AccountType");
            var include = Values(rq, "IncludeRetElement");
            var owners = Values(rq, "OwnerID");
            var active = (string)rq.Element("ActiveStatus") ?? "ActiveOnly";
            var from = (string)rq.Element("TxnDateRangeFilter")?.Element("FromTxnDate");
            var to = (string)rq.Element("TxnDateRangeFilter")?.Element("ToTxnDate");
            var account = (string)rq.Element("AccountFilter")?.Element("ListID");
            var lineItems = (string)rq.Element("IncludeLineItems") == "true";

            return doc.Root.Elements()
                .Where(r => retNames.Contains(r.Name.LocalName) && Owned(r, owners))
                // ListID and FullName name records whatever their status; otherwise ActiveStatus
                // (by default ActiveOnly) applies.
                .Where(r => listIds.Any() || fullNames.Any()
                    ? listIds.Contains((string)r.Element("ListID")) || fullNames.Contains((string)r.Element("FullName"))
                    : active == "All" || (active == "InactiveOnly") == ((string)r.Element("IsActive") == "false"))
                .Where(r => !accountTypes.Any() || accountTypes.Contains((string)r.Element("AccountType")))
                .Where(r => from == null || string.CompareOrdinal((string)r.Element("TxnDate"), from) >= 0)
                .Where(r => to == null || string.CompareOrdinal((string)r.Element("TxnDate"), to) <= 0)
                .Where(r => account == null || r.Elements().Any(line => (string)line.Element("AccountRef")?.Element("ListID") == account))
                .Select(r =>
                {
                    var ret = new XElement(r);
                    ret.Elements().Where(e => include.Any() && !include.Contains(e.Name.LocalName)
                        || e.Name.LocalName == "DataExtRet" && !Owned(e, owners)
                        || !lineItems && (e.Name.LocalName == "JournalDebitLine" || e.Name.LocalName == "JournalCreditLine"))
                        .Remove();
                    return ret;
                })
                .ToArray();
        }

        private static IEnumerable<XElement> Report(XDocument doc, XElement rq)
        {
            var type = (string)rq.Elements().First(e => e.Name.LocalName.EndsWith("ReportType"));
            var body = doc.Root.Elements("Report").Where(x => (string)x.Attribute("type") == type).Elements("ReportRet").FirstOrDefault();

            var classFilter = rq.Element("ReportClassFilter")?.Elements().FirstOrDefault();
            string className = null;
            if (classFilter != null)
            {
                var byListId = classFilter.Name.LocalName.StartsWith("ListID");
                className = (string)doc.Root.Elements("ClassRet").FirstOrDefault(c => (string)c.Element(byListId ? "ListID" : "FullName") == classFilter.Value)?.Element("FullName")
                    ?? throw new StatusException(3120, $"Object \"{classFilter.Value}\" specified in the request cannot be found.");
            }
            if (body == null)
                return new XElement[0];

            body = new XElement(body);
            var from = (string)rq.Element("ReportPeriod")?.Element("FromReportDate");
            var to = (string)rq.Element("ReportPeriod")?.Element("ToReportDate");
            var typeFilter = (string)rq.Element("ReportAccountFilter")?.Element("AccountTypeFilter");
            var accountTypes = typeFilter == null ? null : AccountTypeFilters.TryGetValue(typeFilter, out var types) ? types : new[] { typeFilter };
            var classColumn = body.Elements("ColDesc").Any(d => (string)d.Element("ColType") == "Class");
            string Column(XElement row, string colType) => (string)row.Elements("ColData").FirstOrDefault(c => (string)c.Attribute("colID") ==
                (string)body.Elements("ColDesc").FirstOrDefault(d => (string)d.Element("ColType") == colType)?.Attribute("colID"))?.Attribute("value");

            body.Descendants("DataRow").Where(row =>
                    Column(row, "Date") is string date && (from != null && string.CompareOrdinal(date, from) < 0 || to != null && string.CompareOrdinal(date, to) > 0)
                    || className != null && classColumn && Column(row, "Class") is var rowClass && rowClass != className
                        && !(classFilter.Name.LocalName.EndsWith("WithChildren") && rowClass != null && rowClass.StartsWith(className + ":"))
                    || accountTypes != null && row.Elements("RowData").FirstOrDefault(d => (string)d.Attribute("rowType") == "account") is XElement rowAccount
                        && !accountTypes.Contains((string)doc.Root.Elements("AccountRet").FirstOrDefault(a => (string)a.Element("FullName") == (string)rowAccount.Attribute("value"))?.Element("AccountType")))
                .ToArray().Remove();
            body.Element("NumRows")?.SetValue(body.Descendants("ReportData").Elements().Count());
            return new[] { body };
        }

        private static XElement Change(XDocument doc, XElement rq, string kind)
        {
            var operation = kind.Substring(Math.Max(0, kind.Length - 3));
            var input = rq.Element(kind);
            if (input == null || operation != "Add" && operation != "Mod" && operation != "Del")
                throw Invalid("Unknown request " + rq.Name);
            var obj = kind.Substring(0, kind.Length - 3);
            var owner = (string)input.Element("OwnerID");
            var extName = (string)input.Element("DataExtName");
            // The client stores DataExt values on the company only (OtherDataExtType Company).
            var container = obj == "DataExt" ? doc.Root.Element("CompanyRet") : doc.Root;
            var existing = container.Elements(obj + "Ret").FirstOrDefault(x => extName != null && (string)x.Element("OwnerID") == owner && (string)x.Element("DataExtName") == extName);

            // Only DataExt adds, which carry a DataExtName, are checked for a duplicate here;
            // QuickBooks also rejects a list record whose name is already in use.
            if (operation == "Add")
            {
                if (existing != null)
                    throw new StatusException(3100, $"The name \"{extName}\" of the list element is already in use.");
                // The added record is the request's elements as they stand: it gets no ListID or
                // EditSequence here, unlike QuickBooks, which assigns them; only a journal entry
                // gains a TxnID and TimeCreated below.
                var ret = new XElement(obj + "Ret", input.Elements().Where(e => e.Name != "OtherDataExtType"));
                foreach (var reference in ret.Descendants().Where(e => e.Name.LocalName.EndsWith("Ref")))
                {
                    var listId = (string)reference.Element("ListID");
                    var target = doc.Root.Elements().FirstOrDefault(r => listId != null && (string)r.Element("ListID") == listId)
                        ?? throw new StatusException(3140, $"There is an invalid reference to QuickBooks {reference.Name.LocalName} \"{listId}\" in the {obj}.");
                    reference.SetElementValue("FullName", (string)target.Element("FullName") ?? (string)target.Element("Name"));
                }
                if (obj == "DataExt")
                {
                    var definition = doc.Root.Elements("DataExtDefRet").FirstOrDefault(d => (string)d.Element("OwnerID") == owner && (string)d.Element("DataExtName") == extName)
                        ?? throw new StatusException(3120, $"Object \"{extName}\" specified in the request cannot be found.");
                    ret.Element("DataExtName").AddAfterSelf(definition.Element("DataExtType"));
                }
                if (obj == "JournalEntry")
                    ret.AddFirst(new XElement("TxnID", $"{container.Elements(obj + "Ret").Count() + 1:X}-{DateTimeOffset.Now.ToUnixTimeSeconds()}"),
                        new XElement("TimeCreated", DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")));
                container.Add(ret);
                return ret;
            }

            // Mod and Del find their record only by OwnerID and DataExtName, so for any other
            // object they end in status 3120 here, while QuickBooks modifies or deletes such
            // records by ListID or TxnID.
            if (existing == null)
                throw new StatusException(3120, $"Object \"{extName}\" specified in the request cannot be found.");
            if (operation == "Mod")
            {
                existing.SetElementValue("DataExtValue", (string)input.Element("DataExtValue"));
                return existing;
            }
            existing.Remove();
            return new XElement(obj + "DelRet", input.Elements(), new XElement("TimeDeleted", DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")));
        }

        private static string[] Values(XElement rq, string name) => rq.Elements(name).Select(x => x.Value).ToArray();

        // A record that has an owner is returned only to a request naming that owner.
        private static bool Owned(XElement record, string[] owners) => record.Element("OwnerID") == null || owners.Contains((string)record.Element("OwnerID"));

        private class StatusException : Exception
        {
            public int Code { get; }

            public StatusException(int code, string message) : base(message)
            {
                Code = code;
            }
        }

        // Members of the interfaces that the client never calls.
        public void OpenConnection(string appID, string appName) => throw new NotSupportedException();
        public short MajorVersion => throw new NotSupportedException();
        public short MinorVersion => throw new NotSupportedException();
        public QBXMLRPReleaseLevel ReleaseLevel => throw new NotSupportedException();
        public short ReleaseNumber => throw new NotSupportedException();
        public string[] this[string ticket] => throw new NotSupportedException();
        public QBXMLRPConnectionType ConnectionType => throw new NotSupportedException();
        public string ProcessSubscription(string inputRequest) => throw new NotSupportedException();
        public string[] QBXMLVersionsForSubscription => throw new NotSupportedException();
        public bool WasAuthPreferencesObeyed(string ticket) => throw new NotSupportedException();
        public bool GetIsReadOnly(string ticket) => throw new NotSupportedException();
        public QBXMLRPUnattendedModePrefType GetUnattendedModePref(string ticket) => throw new NotSupportedException();
        public QBXMLRPPersonalDataPrefType GetPersonalDataPref(string ticket) => throw new NotSupportedException();
    }
}
