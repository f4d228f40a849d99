// Stand-in for the Weltebex web service and the General Ledger API, run as a console program under
// Mono: `mono WeltebexServer.exe [data folder]` (default: stubs/WeltebexServer/data) listens on
//   http://127.0.0.1:8731/  RequestQueue/* (JSON in, protobuf out), Settings/Get/{key}, Home/Version,
//                           Home/Download and the General Ledger routes (GeneralLedger.cs);
//   http://127.0.0.1:8732/ContributorService  the WCF IContributorService (ContributorService.cs).
// A sync hands out the file's queries in DormeRa.SyncService.Shared's QueryOrder, filling each one's inputs from what the
// server knows of the file, runs the server-only ones itself and stores every upload under
// data/state/uploads. It runs until Enter or Ctrl+C (or until killed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.Reporting;
using MelreNex.CyleBex.Shared.SharedUtility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ProtoBuf;
using DormeRa.SyncService.Shared;
using DormeRa.SyncService.Shared.AutoUpdate;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.MYOB.Queries;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;
using DormeRa.SyncService.Shared.Quickbooks.Utility;

namespace WeltebexServer
{
    public static class Log
    {
        public static void Write(string format, params object[] args) =>
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + string.Format(format, args));
    }

    public class Server : IDisposable
    {
        public const string HttpPrefix = "http://127.0.0.1:8731/";
        public const string ContributorUrl = "http://127.0.0.1:8732/ContributorService";

        public readonly Store Store;
        private readonly HttpListener _listener = new HttpListener();
        private readonly GeneralLedger _generalLedger;
        private ServiceHost _host;
        private readonly Dictionary<int, SyncRun> _runs = new Dictionary<int, SyncRun>();

        private class SyncRun
        {
            public Guid HistoryId;
            public DateTimeOffset Started;
            public DateTimeOffset DateModified;
            public int Count;
            public Type LastUploaded;
            public byte[] LastAnswer;
        }

        public Server(string dataFolder)
        {
            Bootstrap.Init();
            Store = new Store(dataFolder);
            _generalLedger = new GeneralLedger(Store);
        }

        public static int Main(string[] args)
        {
            using (var server = new Server(args.Length > 0 ? args[0] : DefaultDataFolder()))
            {
                server.Start();
                Log.Write("Weltebex server stand-in: {0} and {1}, data in {2}", HttpPrefix, ContributorUrl, server.Store.DataFolder);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { if (Console.In.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }

        /// <summary>stubs/WeltebexServer/data when run from its bin folder, else the copy beside the exe.</summary>
        public static string DefaultDataFolder()
        {
            var exeDir = AppDomain.CurrentDomain.BaseDirectory;
            var source = Path.GetFullPath(Path.Combine(exeDir, "..", "..", "..", "data"));
            return File.Exists(Path.Combine(source, "users.json")) ? source : Path.Combine(exeDir, "data");
        }

        public void Start()
        {
            _listener.Prefixes.Add(HttpPrefix);
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "WeltebexServer" }.Start();
            _host = ContributorService.Host(Store, new Uri(ContributorUrl));
            _host.Open();
        }

        public void Dispose()
        {
            try { _host?.Close(); } catch (Exception) { _host?.Abort(); }
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(x => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.TrimStart('/');
            try
            {
                byte[] body;
                using (var buffer = new MemoryStream())
                {
                    request.InputStream.CopyTo(buffer);
                    body = buffer.ToArray();
                }
                var answer = Route(request, path, body);
                Log.Write("{0} /{1}{2} -> {3} ({4} bytes)", request.HttpMethod, path, request.Url.Query, answer.Status, answer.Body.Length);
                Send(context, answer);
            }
            catch (Exception e)
            {
                Log.Write("{0} /{1} failed: {2}", request.HttpMethod, path, e);
                Send(context, Reply.Text(HttpStatusCode.InternalServerError, e.Message));
            }
        }

        private static void Send(HttpListenerContext context, Reply reply)
        {
            var response = context.Response;
            response.StatusCode = (int)reply.Status;
            response.ContentType = reply.ContentType;
            response.ContentLength64 = reply.Body.Length;
            response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            response.Close();
        }

        private Reply Route(HttpListenerRequest request, string path, byte[] body)
        {
            var segments = path.Split('/');
            if (segments[0].Equals("RequestQueue", StringComparison.OrdinalIgnoreCase) && segments.Length == 2)
                return RequestQueue(segments[1], request, body);
            if (path.StartsWith("Settings/Get/", StringComparison.OrdinalIgnoreCase))
                return Settings(Uri.UnescapeDataString(path.Substring("Settings/Get/".Length)));
            if (path.Equals("Home/Version", StringComparison.OrdinalIgnoreCase))
                return Version();
            if (path.Equals("Home/Download", StringComparison.OrdinalIgnoreCase))
                return Download();
            return _generalLedger.Route(request, path, body) ?? Reply.Text(HttpStatusCode.NotFound, "No route " + path);
        }

        private Reply RequestQueue(string action, HttpListenerRequest request, byte[] body)
        {
            if (action.Equals("Upload", StringComparison.OrdinalIgnoreCase))
                return Upload(request, body);

            var json = JObject.Parse(Encoding.UTF8.GetString(body));
            var fileIdModel = json["FileId"]?.ToObject<FileIdModel>() ?? new FileIdModel();
            lock (Store.Lock)
            {
                var file = Store.FindFile(fileIdModel.Id);
                var known = file != null && file.Guid == fileIdModel.Guid;
                var user = file == null ? null : Store.Users.FirstOrDefault(x => x.UserName == file.UserName);
                switch (action)
                {
                    case "SetFileData":
                        // Records the identity the client gave a file that had none yet.
                        if (file != null && file.Guid == Guid.Empty && fileIdModel.Guid != Guid.Empty)
                        {
                            file.Guid = fileIdModel.Guid;
                            file.SyncKey = fileIdModel.SyncKey;
                            Store.Save();
                            known = true;
                        }
                        return Reply.Proto(known ? ContributorService.ToModel(file, user) : new FileIdModel());
                    case "IsFileDisconnected":
                        return Reply.Proto(known && Store.IsLinked(file) ? ContributorService.ToModel(file, user) : new FileIdModel());
                    case "GetSyncLimit":
                        return known ? Reply.Proto(ContributorService.ToModel(file, user)) : Reply.Empty();
                    case "GetOtherFiles":
                        return Reply.Proto(ContributorService.OtherFiles(Store, fileIdModel));
                    case "SyncStartRequest":
                        return SyncStart(file, known, user, json);
                }
            }
            return Reply.Text(HttpStatusCode.NotFound, "No route RequestQueue/" + action);
        }

        /// <summary>
        /// The file's first query, or nothing when the file is not linked or has not changed since its
        /// last finished sync (unless ForceSync).
        /// </summary>
        private Reply SyncStart(FileRecord file, bool known, UserRecord user, JObject json)
        {
            if (!known || !Store.IsLinked(file) && file.ContainerFileId == null)
                return Reply.Empty();
            var forceSync = json.Value<bool?>("ForceSync") ?? false;
            var dateModified = json["DateModified"]?.ToObject<DateTimeOffset>() ?? DateTimeOffset.Now;
            if (!forceSync && file.LastSyncedModified.HasValue && dateModified <= file.LastSyncedModified.Value)
            {
                Log.Write("File {0} is up to date (modified {1:o})", file.Id, dateModified);
                return Reply.Empty();
            }
            var run = new SyncRun { HistoryId = Guid.NewGuid(), Started = DateTimeOffset.Now, DateModified = dateModified };
            _runs[file.Id] = run;
            var fileType = (FileType)file.FileType;
            var first = QueryOrder.GetFirst(fileType, ContributorService.ToModel(file, user), run.Started, run.HistoryId,
                file.LastSyncStart, ClassesOf(file));
            file.LastSyncStart = run.Started;
            Store.Save();
            return Answer(file, user, run, first);
        }

        /// <summary>
        /// Stores the uploaded query (multipart part "upload": 7-Zip compressed protobuf), learns from it
        /// and answers the next query of the file's order, or nothing when the order is done.
        /// </summary>
        private Reply Upload(HttpListenerRequest request, byte[] body)
        {
            var part = MultipartPart(request.ContentType, body, "upload");
            Query query;
            using (var decompressed = SevenZipHelper.Decompress(new MemoryStream(part)))
            {
                var raw = decompressed.ToArray();
                query = Serializer.Deserialize<Query>(new MemoryStream(raw));
                part = raw;
            }
            lock (Store.Lock)
            {
                var file = Store.FindFile(query.FileIdModel?.Id ?? 0);
                if (file == null || file.Guid != query.FileIdModel.Guid || !_runs.TryGetValue(file.Id, out var run) || run.HistoryId != query.FileHistoryId)
                    return Reply.Text(HttpStatusCode.Conflict, "No sync in progress for this file");
                var user = Store.Users.FirstOrDefault(x => x.UserName == file.UserName);
                // A repeated upload (the client retries when an answer got lost) gets the same answer.
                if (run.LastUploaded == query.GetType() && run.LastAnswer != null)
                    return Reply.Bytes(run.LastAnswer);

                run.Count++;
                var folder = Path.Combine(Store.StateFolder, "uploads", file.Id.ToString(), run.HistoryId.ToString());
                Directory.CreateDirectory(folder);
                File.WriteAllBytes(Path.Combine(folder, $"{run.Count:00}-{query.GetType().Name}.pb"), part);
                Learn(file, query);
                Store.Save();
                run.LastUploaded = query.GetType();
                var reply = Answer(file, user, run, QueryOrder.GetNext(query));
                run.LastAnswer = reply.Body;
                return reply;
            }
        }

        /// <summary>Runs server-only queries here, fills the next client query's inputs and serializes it.</summary>
        private Reply Answer(FileRecord file, UserRecord user, SyncRun run, Query next)
        {
            // Whether a query stays on the server can depend on its inputs (ClassQuery without classes).
            while (next != null && Fill(next, file, user).ServerOnly)
            {
                if (next is SetSyncFinishedQuery)
                {
                    file.LastSyncedModified = run.DateModified;
                    Log.Write("File {0}: sync {1} finished", file.Id, run.HistoryId);
                }
                next = QueryOrder.GetNext(next);
            }
            if (next == null)
            {
                _runs.Remove(file.Id);
                Store.Save();
                return Reply.Empty();
            }
            Log.Write("File {0}: next query {1}", file.Id, next.GetType().Name);
            return Reply.Proto(next);
        }

        /// <summary>Keeps what an upload tells about the file (fiscal year, country, company).</summary>
        private static void Learn(FileRecord file, Query query)
        {
            switch (query)
            {
                case InitialQuery initial:
                    if (initial.FiscalMonth >= 1 && initial.FiscalMonth <= 12) file.FiscalMonth = initial.FiscalMonth;
                    file.IsCanadian = initial.IsCanadianQuickbooks;
                    break;
                case DataFileInformationQuery information:
                    if (information.StartMonthInFinancialYear >= 1 && information.StartMonthInFinancialYear <= 12)
                        file.FiscalMonth = information.StartMonthInFinancialYear;
                    file.CompanyName = information.CompanyName;
                    break;
            }
        }

        /// <summary>Sets the inputs a query needs from what the server knows of the file.</summary>
        private Query Fill(Query query, FileRecord file, UserRecord user)
        {
            query.Classes = ClassesOf(file);
            var years = user?.MaxSyncYearsAllowed ?? 3;
            var today = DateTime.Today;
            var fiscalStart = new DateTime(today.Month >= file.FiscalMonth ? today.Year : today.Year - 1, file.FiscalMonth, 1);
            var startReportDate = fiscalStart.AddYears(-years);
            var fiscalMonth = Enumeration.FromValue<Month>(file.FiscalMonth);
            switch (query)
            {
                case FinancialReportQuery financial:
                    financial.QBXMLReportBasis = file.ReportBasis;
                    financial.QBXMLAmountColumn = "Amount";
                    financial.StartReportDate = startReportDate;
                    financial.EndReportDate = today;
                    financial.WeeklyFiscalStartMonth = fiscalMonth;
                    break;
                case RetainedEarningsQuery retainedEarnings:
                    retainedEarnings.QBXMLReportBasis = file.ReportBasis;
                    retainedEarnings.QBXMLAmountColumn = "Amount";
                    retainedEarnings.StartReportDate = startReportDate;
                    retainedEarnings.WeeklyFiscalStartMonth = fiscalMonth;
                    retainedEarnings.IsCanadianFile = file.IsCanadian;
                    break;
                case GeneralLedgerReportQuery generalLedger:
                    generalLedger.QBXMLReportBasis = file.ReportBasis;
                    generalLedger.StartReportDate = fiscalStart;
                    break;
                case DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries.AccountQuery account:
                    account.IsCanadianFile = file.IsCanadian;
                    break;
                case AccountActivityQuery activity:
                    activity.FiscalMonth = file.FiscalMonth;
                    break;
            }
            return query;
        }

        /// <summary>The linked classes of a file (or the one class of a class file).</summary>
        private IList<ClassModel> ClassesOf(FileRecord file)
        {
            var classFiles = file.ContainerFileId != null ? new List<FileRecord> { file } : Store.ClassFiles(file.Id);
            return classFiles.Select(x => new ClassModel
            {
                ListId = x.ClassListId, FullName = x.ClassName, FileId = x.Id, LocationId = x.LocationId, Address = x.Address
            }).ToList();
        }

        private Reply Settings(string key)
        {
            var settings = JObject.Parse(File.ReadAllText(Path.Combine(Store.DataFolder, "settings.json")));
            var list = settings[key] as JArray;
            return list == null ? Reply.Text(HttpStatusCode.NotFound, "Unknown settings key") : Reply.Json(list);
        }

        /// <summary>The version in data/version.txt and the files of data/RawFiles, as VersionCheck reads them.</summary>
        private Reply Version()
        {
            var version = System.Version.Parse(File.ReadAllText(Path.Combine(Store.DataFolder, "version.txt")).Trim());
            var information = new VersionInformation
            {
                Version = version,
                Url = "/Home/Download",
                InstallParameters = string.Empty,
                Hash = VersionInformation.GetHash(new MemoryStream(Package()))
            };
            return new Reply { ContentType = "text/xml", Body = Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(information.ToXmlString())).ToArray() };
        }

        private Reply Download() => Reply.Bytes(Package());

        private byte[] Package()
        {
            var folder = Path.Combine(Store.DataFolder, "RawFiles");
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(x => x).Select(x => new QFileInfo(x)).ToList() : new List<QFileInfo>();
            using (var package = QFileInfo.Serialize(files))
                return package.ToArray();
        }

        /// <summary>The bytes of one multipart/form-data part, found by its name.</summary>
        public static byte[] MultipartPart(string contentType, byte[] body, string name)
        {
            var boundary = Encoding.ASCII.GetBytes("--" + contentType.Substring(contentType.IndexOf("boundary=", StringComparison.Ordinal) + 9).Trim('"'));
            var latin = Encoding.GetEncoding("ISO-8859-1");
            var text = latin.GetString(body);
            var marker = latin.GetString(boundary);
            var start = 0;
            while ((start = text.IndexOf(marker, start, StringComparison.Ordinal)) >= 0)
            {
                var headerEnd = text.IndexOf("\r\n\r\n", start, StringComparison.Ordinal);
                if (headerEnd < 0) break;
                var next = text.IndexOf("\r\n" + marker, headerEnd, StringComparison.Ordinal);
                if (next < 0) break;
                if (text.Substring(start, headerEnd - start).Contains($"name=\"{name}\""))
                    return body.Skip(headerEnd + 4).Take(next - headerEnd - 4).ToArray();
                start = next + 2;
            }
            throw new InvalidDataException($"No multipart part named {name}");
        }
    }

    public class Reply
    {
        public HttpStatusCode Status = HttpStatusCode.OK;
        public string ContentType = "application/octet-stream";
        public byte[] Body = new byte[0];

        public static Reply Empty() => new Reply();

        public static Reply Bytes(byte[] body) => new Reply { Body = body };

        public static Reply Proto<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
                return new Reply { Body = stream.ToArray() };
            }
        }

        public static Reply Json(object value) =>
            new Reply { ContentType = "application/json", Body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)) };

        public static Reply Text(HttpStatusCode status, string text) =>
            new Reply { Status = status, ContentType = "text/plain", Body = Encoding.UTF8.GetBytes(text) };
    }
}
