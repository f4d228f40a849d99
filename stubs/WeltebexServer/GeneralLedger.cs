// Stand-in for the General Ledger API and the QBO grabber (the REST routes of CyleBex.GeneralLedgerSDK's connectors), served
// on the Weltebex server stand-in's HTTP port. Posted qbXML general ledger reports are parsed into line
// items and kept per realm with the posted classes (data/state/gl/<realm>.json); the read routes filter
// them by their query parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace WeltebexServer
{
    public class GeneralLedger
    {
        private readonly Store _store;

        public GeneralLedger(Store store)
        {
            _store = store;
        }

        public Reply Route(HttpListenerRequest request, string path, byte[] body)
        {
            var q = request.QueryString;
            string Param(string name) => q.AllKeys.Where(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase)).Select(k => q[k]).FirstOrDefault();
            var realm = Param("RealmID");
            lock (_store.Lock)
            {
                switch (path.ToLowerInvariant())
                {
                    case "sync/start":
                        return StartSync(realm, Guid.Parse(Param("fileHistoryId")));
                    case "qbd/sync/gl":
                        return PostReports(realm, Guid.Parse(Param("fileHistoryId")), JArray.Parse(Utf8(body)));
                    case "sync/finish":
                        return FinishSync(Guid.Parse(Param("fileHistoryId")));
                    case "qbd/sync/classes":
                        return PostClasses(realm, JArray.Parse(Utf8(body)));
                    case "api/gl/classes":
                        return Reply.Json(RealmsOf(realm).SelectMany(x => _store.Realm(x).Classes));
                    case "api/gl/accountnames":
                        return Reply.Json(Lines(realm).Select(x => (string)x["AccountName"]).Distinct().Select(x => new { AccountName = x }));
                    case "api/gl/lastmoddate":
                        var dates = Lines(realm).Select(x => (DateTime)x["DateModified"]).ToList();
                        return Reply.Json(dates.Count == 0 ? DateTime.MinValue : dates.Max());
                    case "api/gl/query":
                        return Reply.Json(Query(realm, Param));
                    case "api/gl/delete":
                        _store.DeleteRealm(realm);
                        Log.Write("GL realm {0} deleted", realm);
                        return Reply.Empty();
                    case "qbo/sync":
                    case "qbo/sync2":
                        return QboSync(path, realm, Param, JObject.Parse(Utf8(body)));
                }
                if (path.StartsWith("api/sync/syncLimits/", StringComparison.OrdinalIgnoreCase))
                    return SyncLimits(int.Parse(path.Substring("api/sync/syncLimits/".Length)), request.Headers["X-apiToken"]);
            }
            return null;
        }

        /// <summary>Refused (412) while another run of the realm started within the last hour is still open.</summary>
        private Reply StartSync(string realm, Guid fileHistoryId)
        {
            var data = _store.Realm(realm);
            if (data.FileHistoryId != null && data.FileHistoryId != fileHistoryId && data.RunFinished == null && data.RunStarted > DateTime.Now.AddHours(-1))
                return Reply.Text(HttpStatusCode.PreconditionFailed, "A GL sync of this realm is in progress");
            data.FileHistoryId = fileHistoryId;
            data.RunStarted = DateTime.Now;
            data.RunFinished = null;
            _store.SaveRealm(realm, data);
            return Reply.Empty();
        }

        /// <summary>The first report of a run replaces the realm's lines; later ones add to them.</summary>
        private Reply PostReports(string realm, Guid fileHistoryId, JArray packages)
        {
            var data = _store.Realm(realm);
            if (data.FileHistoryId != fileHistoryId)
                return Reply.Text(HttpStatusCode.PreconditionFailed, "No GL sync started for this run");
            if (!data.Lines.Any(x => (string)x["FileHistoryId"] == fileHistoryId.ToString()))
                data.Lines.Clear();
            var added = 0;
            foreach (var package in packages)
            {
                var xml = (string)package["ReportXML"];
                if (string.IsNullOrEmpty(xml)) continue;
                foreach (var line in ParseReport(realm, XDocument.Parse(xml), (string)package["AccountType"], data))
                {
                    line["FileHistoryId"] = fileHistoryId.ToString();
                    data.Lines.Add(line);
                    added++;
                }
            }
            _store.SaveRealm(realm, data);
            Log.Write("GL realm {0}: {1} lines added, {2} in all", realm, added, data.Lines.Count);
            return Reply.Empty();
        }

        private Reply FinishSync(Guid fileHistoryId)
        {
            foreach (var realm in _store.Realms())
            {
                var data = _store.Realm(realm);
                if (data.FileHistoryId != fileHistoryId) continue;
                data.RunFinished = DateTime.Now;
                _store.SaveRealm(realm, data);
                return Reply.Empty();
            }
            return Reply.Text(HttpStatusCode.NotFound, "Unknown GL sync run");
        }

        /// <summary>Replaces the realm's classes; takes the JSON names of ClassDTO or its field names.</summary>
        private Reply PostClasses(string realm, JArray classes)
        {
            var data = _store.Realm(realm);
            data.Classes = classes.Select(x => new JObject
            {
                ["FullName"] = x["FullName"],
                ["ClassListID"] = x["ClassListID"] ?? x["ListId"],
                ["IsDept"] = x["IsDept"] ?? x["IsDepartment"] ?? false
            }).ToList();
            _store.SaveRealm(realm, data);
            return Reply.Empty();
        }

        /// <summary>Queues the grab of a QuickBooks Online realm (tokens are kept out of the record).</summary>
        private Reply QboSync(string path, string realm, Func<string, string> param, JObject tokens)
        {
            var token = (string)(tokens["oauth_token"] ?? tokens["oauthToken"]);
            if (string.IsNullOrEmpty(token))
                return Reply.Text(HttpStatusCode.BadRequest, "No OAuth token");
            var data = _store.Realm(realm);
            data.QboRequests.Add(new JObject
            {
                ["Route"] = path, ["Received"] = DateTime.Now, ["AccountingMethod"] = param("accountingMethod"),
                ["FileHistory"] = param("fileHistory"), ["SyncYears"] = param("syncYears"), ["FileId"] = param("fileId")
            });
            _store.SaveRealm(realm, data);
            return Reply.Empty();
        }

        private Reply SyncLimits(int fileId, string apiToken)
        {
            var key = (string)JObject.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(_store.DataFolder, "server.json")))["QBOSyncV2Key"];
            if (apiToken != key)
                return Reply.Json(new { status = "Unauthorized" });
            var file = _store.FindFile(fileId);
            if (file == null)
                return Reply.Json(new { status = "NotFound" });
            var user = _store.Users.FirstOrDefault(x => x.UserName == file.UserName);
            return Reply.Json(new { status = "Success", yearsToSync = user?.MaxSyncYearsAllowed ?? 3 });
        }

        private IEnumerable<string> RealmsOf(string realm) => string.IsNullOrEmpty(realm) ? _store.Realms() : new[] { realm };

        private IEnumerable<JObject> Lines(string realm) => RealmsOf(realm).SelectMany(x => _store.Realm(x).Lines);

        /// <summary>api/gl/query: every given parameter narrows the lines (text ones by containment).</summary>
        private IEnumerable<JObject> Query(string realm, Func<string, string> param)
        {
            var lines = Lines(realm);
            bool Given(string name) => !string.IsNullOrEmpty(param(name));
            void Equal(string name, Func<string, JToken> convert)
            {
                if (!Given(name)) return;
                var wanted = convert(param(name));
                lines = lines.Where(x => JToken.DeepEquals(x[name], wanted)).ToList();
            }
            void Contains(string name, string field)
            {
                if (!Given(name)) return;
                lines = lines.Where(x => ((string)x[field] ?? "").IndexOf(param(name), StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            }
            Equal("ClassID", v => v);
            Equal("AccountID", v => int.Parse(v));
            Equal("SplitAccountID", v => v);
            Equal("Amount", v => decimal.Parse(v, CultureInfo.InvariantCulture));
            Equal("Balance", v => decimal.Parse(v, CultureInfo.InvariantCulture));
            Equal("IsDebit", v => bool.Parse(v));
            Equal("IsCredit", v => bool.Parse(v));
            Equal("Quantity", v => int.Parse(v));
            Equal("AccountNumber", v => v);
            Equal("AccountType", v => v);
            Contains("Memo", "Memo");
            Contains("TransactionType", "TransactionType");
            Contains("ClassName", "ClassName");
            Contains("DeptName", "DeptName");
            Contains("AccountName", "AccountName");
            if (Given("AccountNameExact"))
                lines = lines.Where(x => string.Equals((string)x["AccountName"], param("AccountNameExact"), StringComparison.OrdinalIgnoreCase));
            if (Given("DateTransaction"))
                lines = lines.Where(x => ParseDate((string)x["DateTransaction"]) == ParseDate(param("DateTransaction")).Date);
            if (Given("DateModified"))
                lines = lines.Where(x => (DateTime)x["DateModified"] >= ParseDate(param("DateModified")));
            if (Given("StartDate"))
                lines = lines.Where(x => ParseDate((string)x["DateTransaction"]) >= ParseDate(param("StartDate")));
            if (Given("EndDate"))
                lines = lines.Where(x => ParseDate((string)x["DateTransaction"]) <= ParseDate(param("EndDate")));
            return lines.ToList();
        }

        private static DateTime ParseDate(string value) =>
            DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date) ? date
                : DateTime.Parse(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// The transaction rows of a GeneralDetailReport (GeneralLedger) response as GL line items: the
        /// columns are found by their ColType, the account by the Account column or the row's account.
        /// </summary>
        private IEnumerable<JObject> ParseReport(string realm, XDocument report, string accountType, GlRealm data)
        {
            var reportRet = report.Descendants("ReportRet").FirstOrDefault();
            if (reportRet == null) yield break;
            var columns = reportRet.Elements("ColDesc").ToDictionary(x => (string)x.Attribute("colID"), x => (string)x.Element("ColType"));
            string heading = null;
            foreach (var row in reportRet.Element("ReportData")?.Elements() ?? Enumerable.Empty<XElement>())
            {
                if (row.Name == "TextRow") { heading = (string)row.Attribute("value"); continue; }
                if (row.Name != "DataRow") continue;
                var cells = row.Elements("ColData").ToDictionary(x => columns.TryGetValue((string)x.Attribute("colID"), out var type) ? type : "", x => (string)x.Attribute("value"));
                string Cell(string type) => cells.TryGetValue(type, out var value) ? value : null;
                decimal Number(string type) => decimal.TryParse(Cell(type), NumberStyles.Any, CultureInfo.InvariantCulture, out var n) ? n : 0m;
                if (Cell("Date") == null) continue;
                var account = Cell("Account") ?? (string)row.Elements("RowData").FirstOrDefault(x => (string)x.Attribute("rowType") == "account")?.Attribute("value") ?? heading;
                var className = Cell("Class");
                var debit = Number("Debit");
                var credit = Number("Credit");
                var amount = cells.ContainsKey("Amount") ? Number("Amount") : debit - credit;
                var line = new JObject
                {
                    ["SortID"] = (data.Lines.Count + 1).ToString(CultureInfo.InvariantCulture),
                    ["RealmID"] = realm,
                    ["ClassID"] = (string)data.Classes.FirstOrDefault(x => (string)x["FullName"] == className)?["ClassListID"],
                    ["DeptName"] = null,
                    ["ClassName"] = className,
                    ["AccountID"] = AccountId(data, account),
                    ["DateTransaction"] = Cell("Date"),
                    ["SplitAccountID"] = Cell("SplitAccount"),
                    ["Amount"] = amount,
                    ["Balance"] = Number("RunningBalance"),
                    ["AccountName"] = account,
                    ["DateModified"] = DateTime.Now,
                    ["IsDebit"] = debit != 0 || !cells.ContainsKey("Debit") && amount > 0,
                    ["IsCredit"] = credit != 0 || !cells.ContainsKey("Credit") && amount < 0,
                    ["Memo"] = Cell("Memo"),
                    ["TransactionType"] = Cell("TxnType"),
                    ["ActivityNum"] = Cell("RefNumber"),
                    ["EntityName"] = Cell("Name"),
                    ["ItemName"] = Cell("Item"),
                    ["AccountType"] = accountType,
                    ["Quantity"] = int.TryParse(Cell("Quantity"), NumberStyles.Any, CultureInfo.InvariantCulture, out var quantity) ? (int?)quantity : null,
                    ["AccountNumber"] = Cell("NameAccountNumber"),
                    ["AccountNameOnly"] = account?.Split(':').Last(),
                    ["isGhostJE"] = false
                };
                yield return line;
            }
        }

        /// <summary>A number per account name of the realm.</summary>
        private static int AccountId(GlRealm data, string account)
        {
            var known = data.Lines.FirstOrDefault(x => (string)x["AccountName"] == account);
            return known != null ? (int)known["AccountID"] : data.Lines.Select(x => (int)x["AccountID"]).DefaultIfEmpty(0).Max() + 1;
        }

        private static string Utf8(byte[] body) => Encoding.UTF8.GetString(body);
    }
}
