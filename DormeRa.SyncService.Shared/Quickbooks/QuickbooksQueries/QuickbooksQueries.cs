/*
 * Sends qbXML requests for a QuickBooks query over a QbIConnection, keeps each reply as serialized
 * XML bytes, and packs the whole query into a stream for transport. QuickbooksQuery.Process asks
 * the subclass for requests through GetQbxmlForQuery, sends each one, and passes the reply to
 * ProcessQuickbooksResponse. That method records timing for multi-request queries and appends the
 * bytes to QbxmlResponses. Retained-earnings queries build a report from journal entries instead,
 * while class and general-ledger queries hand off to their own methods. Static helpers map
 * response elements onto typed objects, and StreamedQuery serializes a query with protobuf-net,
 * compressing large payloads.
 */
using JetBrains.Annotations;
using NLog;
using ProtoBuf;
using MelreNex.CyleBex.Shared.Reporting;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncService.Shared.Quickbooks.CustomExceptions;
using DormeRa.SyncService.Shared.Quickbooks.QBXMLGeneratedClasses.GeneralSummaryQuery;
using DormeRa.SyncService.Shared.Quickbooks.Utility;
using DormeRa.SyncService.Shared.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using MelreNex.CyleBex.Shared.Enumeration;
using System.Xml.XPath;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
    /// <summary>
    /// Base for queries whose results come from QuickBooks. The DataContract and DataMember
    /// attributes let the protobuf-net serializer used by StreamedQuery carry QbxmlResponses, with
    /// Order as its field number.
    /// </summary>
    [DataContract]
    [SuppressMessage("ReSharper", "UseNameofExpression")]
    [SuppressMessage("ReSharper", "MoreSpecificForeachVariableTypeAvailable")]
    public abstract class QuickbooksQuery : Query
    {
        /// <summary>
        /// Both times start at MinValue, which marks them as not yet set. GetQbxmlForQuery fills
        /// them in, and _lastQueryTime is the starting point for the elapsed time recorded for each
        /// response.
        /// </summary>
        private DateTimeOffset _firstQueryTime = DateTimeOffset.MinValue;
        private DateTimeOffset _lastQueryTime = DateTimeOffset.MinValue;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// See http://developer.intuit.com/qbSDK-current/Common/newOSR/quickbooks_sdk011.htm
        /// </summary>
        protected abstract Qbxml GetQbxml();

        /// <summary>
        /// Each entry is one complete reply document, saved without formatting by
        /// ProcessQbxmlResponse, and GetQbxmlResponses turns them back into XDocuments. The list
        /// stays null until the first reply is stored.
        /// </summary>
        [DataMember(Order = 1)]
        public IList<byte[]> QbxmlResponses { get; set; }

        /// <summary>
        /// Each read returns a new one-element array, so only QuickBooks files are accepted.
        /// </summary>
        public override IList<FileType> ValidFileTypes => new[]
        {
            FileType.Quickbooks
        };

        protected override void Process(IConnection connection)
        {
            // Every missing-class failure in the loop below is collected into this one exception.
            // It is thrown only after all requests have run, so one missing class does not stop
            // later requests.
            var missingQuickBooksClassListException =
                new MissingQuickBooksClassListException(string.Empty)
                {
                    QueryTypeName = GetType().Name
                };

            // Anything other than a QbIConnection is rejected before any request is built.
            if (!(connection is QbIConnection qbConnection))
            {
                throw new StrongTypingException("Unable to use non-QbIConnection for qb queries: " + connection);
            }

            // Class and general-ledger queries use their own request flow. They return here
            // without touching the timing fields or the shared loop.
            if (GetType() == typeof(ClassesQuery))
            {
                ((ClassesQuery)this).ProcessJEClasses(qbConnection);
                return;
            }

            if (GetType() == typeof(GeneralLedgerReportQuery))
            {
                ((GeneralLedgerReportQuery)this).ProcessGL(qbConnection);
                return;
            }

            Qbxml qbxml;
            // The loop ends when GetQbxml returns null. Queries that do not implement
            // IPerformMultipleClientRequests also leave through the break below after one pass.
            while ((qbxml = GetQbxmlForQuery()) != null)
            {
                XDocument response = null;
                var exceptionWasAdded = false;
                // Retained-earnings requests run outside the try block, so any failure there
                // propagates at once. The first reply lists accounts, and GetJournalEntries
                // replaces it with a built report or with null.
                if (GetType() == typeof(RetainedEarningsQuery))
                {
                    var partial = qbConnection.QbSession.ProcessRequest(qbxml);
                    response = GetJournalEntries(partial, connection);
                }
                else
                {
                    try
                    {
                        response = qbConnection.QbSession.ProcessRequest(qbxml);
                    }
                    catch (Exception e)
                    {
                        {
                            // A missing class is recorded and this request's reply is dropped, but
                            // the loop goes on.
                            if (e is MissingQuickBooksClassException missingClassException)
                            {
                                missingQuickBooksClassListException.MissingClassExceptions.Add(
                                    missingClassException);
                                exceptionWasAdded = true;
                            }
                            // If any element of the request has the value
                            // ProfitAndLossBudgetOverview, the failure is ignored. The continue
                            // jumps straight to the next GetQbxml call, skipping both the rethrow
                            // and the single-request break.
                            if (qbxml
                                .Xdoc
                                .Document
                                .Descendants()
                                .Any(x => x.Value.Equals("ProfitAndLossBudgetOverview")))
                                continue;
                        }

                        // Any other failure is rethrown with its original stack trace.
                        if (!exceptionWasAdded)
                        {
                            throw;
                        }
                    }
                }

                // Nothing is stored for a request that failed with a missing class, or for which
                // GetJournalEntries returned null.
                if (!exceptionWasAdded && response != null)
                {
                    ProcessQuickbooksResponse(response);
                }
                
                if(this is IPerformMultipleClientRequests == false)
                {
                    break;
                }
            }

            if (missingQuickBooksClassListException.MissingClassExceptions.Any())
            {
                throw missingQuickBooksClassListException;
            }
        }

        /// <summary>
        /// Sends one journal-entry request for each retained-earnings account found in the first
        /// reply and turns the matching lines into DataRows. It wraps the rows in XML shaped like a
        /// report reply, so the result is stored like any other reply. It returns null as soon as
        /// one account's request yields no JournalEntryQueryRs element, without building a report.
        /// </summary>
        private XDocument GetJournalEntries(XDocument partial, IConnection connection)
        {
            var qbIConnection = (QbIConnection)connection;
            var journalEntries = new List<XElement>();
            if (GetType() == typeof(RetainedEarningsQuery))
            {
                foreach (RetainedEarningsQuery.Account account in ((RetainedEarningsQuery)this).GetListOfRetEarningsAccounts(partial))
                {
                    //1 - make journal entries query for each retained earnings account
                    var journalQuery = ((RetainedEarningsQuery)this).GetJournalQuery(account);
                    var journalEntriesResponse = qbIConnection.QbSession.ProcessRequest(journalQuery)
                        .XPathSelectElements("//JournalEntryQueryRs").ToArray();

                    if (journalEntriesResponse.IsEmpty())
                    {
                        //We found no journal entries for this account on this page
                        return null;
                    }

                    // Only the first JournalEntryQueryRs element of each reply is read.
                    var journalEntryRet = journalEntriesResponse[0].Elements("JournalEntryRet");
                    journalEntries.AddRange(TransformJournalEntries(journalEntryRet, account));
                }

                // Rows from all accounts go into one ReportData. Each account's rows are numbered
                // from 1, because TransformJournalEntries restarts its counter on every call.
                var reportData = new XElement("ReportData");
                reportData.Add(journalEntries);

                // The three ColDesc entries describe a label, a date and an amount column. The
                // colIDs 2 and 3 match the ones TransformJournalEntries puts on its date and
                // amount ColData, so lookups by colID line up.
                var reportRet = new XElement("ReportRet",
                    new XElement("ReportTitle", "Journal Entries"),
                    new XElement("ReportSubtitle", "Test 2"),
                    new XElement("ReportBasis", "Accrual"),
                    new XElement("NumRows", "3"),
                    new XElement("NumColumns", "3"),
                    new XElement("NumColTitleRows", "1"),
                    new XElement("ColDesc",
                        new XAttribute("colID", "1"),
                        new XAttribute("dataType", "STRTYPE"),
                        new XElement("ColTitle", new XAttribute("titleRow", "1")),
                        new XElement("ColType", "Label")),
                    new XElement("ColDesc",
                        new XAttribute("colID", "2"),
                        new XAttribute("dataType", "DATETYPE"),
                        new XElement("ColTitle", new XAttribute("titleRow", "1"),
                        new XAttribute("value", "Date")),
                        new XElement("ColType", "Date")),
                    new XElement("ColDesc",
                        new XAttribute("colID", "3"),
                        new XAttribute("dataType", "AMTTYPE"),
                        new XElement("ColTitle", new XAttribute("titleRow", "1"),
                        new XAttribute("value", "Amount")),
                        new XElement("ColType", "Amount")),
                    reportData);

                // The wrapper QBXML/QBXMLMsgsRs/GeneralDetailReportQueryRs gives the result the
                // same outer shape as a report reply.
                var qbxml = new XElement("QBXML",
                    new XElement("QBXMLMsgsRs",
                        new XElement("GeneralDetailReportQueryRs",
                        reportRet)));

                var result = new XDocument(qbxml);
                return result;
            }

            throw new Exception("There were no Journal Items returned because method GetJournalEntries was accesed by a non-retained earnings query.");
        }

        /// <summary>
        /// Builds one DataRow for each journal entry that has a TxnDate, holding the account name,
        /// the date text and the entry's net amount on that account. Credit lines on the account
        /// add and debit lines subtract. Example: debits of 100 and 20 and a credit of 50 give 0 -
        /// 100 - 20 + 50 = -70. Lines for other accounts, or without an AccountRef, are ignored.
        /// </summary>
        private static IEnumerable<XElement> TransformJournalEntries(IEnumerable<XElement> journalEntries, RetainedEarningsQuery.Account account)
        {
            var resultsIndex = 1;
            var results = new List<XElement>();
            foreach (var journalEntry in journalEntries)
            {
                var debitLine = journalEntry.Elements("JournalDebitLine");
                var creditLines = journalEntry.Elements("JournalCreditLine");
                var date = journalEntry.Element("TxnDate");
                var journalDebitSum = debitLine.Where(dl => dl.Element("AccountRef") != null
                                                            && dl.Element("AccountRef").Element("ListID").Value
                                                            == account.ListID).Select(dl => dl).Aggregate(0m,
                                                                        (current, debitline) => current - GetAmount(debitline));
                var journalCreditSum = creditLines.Where(cl => cl.Element("AccountRef") != null
                                                            && cl.Element("AccountRef").Element("ListID").Value
                                                            == account.ListID).Select(cl => cl).Aggregate(0m,
                                                                        (current, creditLine) => current + GetAmount(creditLine));
                var journalSum = journalDebitSum + journalCreditSum;

                // An entry without a TxnDate gets no row and does not advance rowNumber, so the
                // numbers stay consecutive.
                if (date != null)
                {
                    var row = new XElement("DataRow",
                        new XAttribute("rowNumber", resultsIndex),
                        new XElement("RowData",
                            new XAttribute("rowType", "account"),
                            new XAttribute("value", account.Name)),
                        new XElement("ColData",
                            new XAttribute("colID", "2"),
                            new XAttribute("value", date.Value)),
                        new XElement("ColData",
                            new XAttribute("colID", "3"),
                            new XAttribute("value", journalSum)));
                    results.Add(row);
                    resultsIndex += 1;
                }
            }

            return results;
        }

        private static decimal GetAmount(XElement line)
        {
            // A line with no Amount counts as zero. qbXML amounts are parsed with the invariant
            // culture.
            return line.Element("Amount") != null ? Convert.ToDecimal(line.Element("Amount").Value, CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// Sets _firstQueryTime only on the first call and _lastQueryTime on every call, just
        /// before the subclass builds the request. The elapsed time recorded later therefore covers
        /// everything from building the request until the reply is handled.
        /// </summary>
        private Qbxml GetQbxmlForQuery()
        {
            if (_firstQueryTime == DateTimeOffset.MinValue)
            {
                _firstQueryTime = DateTimeOffset.Now;
            }
            _lastQueryTime = DateTimeOffset.Now;
            return GetQbxml();
        }

        /// <summary>
        /// For multi-request queries, appends the time since the last request was built, plus the
        /// query's own info string, and then stores the document.
        /// </summary>
        public void ProcessQuickbooksResponse(XDocument xdoc)
        {
            // Test for a Multi-response, and update quickbooks response times.
            if (this is IPerformMultipleClientRequests multipleQuery)
            {
                // Both lists are created together, so a non-null QuickbooksTimes means
                // QuickbooksTimesInfo exists too, with entries at matching indexes.
                if (multipleQuery.QuickbooksTimes == null)
                {
                    multipleQuery.QuickbooksTimes = new List<TimeSpan>();
                    multipleQuery.QuickbooksTimesInfo = new List<string>();
                }
                multipleQuery.QuickbooksTimes.Add(DateTimeOffset.Now - _lastQueryTime);
                multipleQuery.QuickbooksTimesInfo.Add(multipleQuery.GetQuickbooksTimesInfo());
            }
            ProcessQbxmlResponse(xdoc);
        }

        /// <summary>
        /// Subclasses can override this to handle replies differently. This version saves the
        /// document unformatted and appends its bytes, creating the list on first use.
        /// </summary>
        protected virtual void ProcessQbxmlResponse(XDocument xdoc)
        {
            using (var stream = new MemoryStream())
            {
                xdoc.Save(stream, SaveOptions.DisableFormatting);
                stream.Flush();
                if (QbxmlResponses == null)
                {
                    QbxmlResponses = new List<byte[]>();
                }

                QbxmlResponses.Add(stream.ToArray());
            }
        }

        /// <summary>
        /// default implementation returns Quickbooks Responses
        /// </summary>
        [UsedImplicitly]
        public virtual IEnumerable<XDocument> GetQbxmlResponses()
        {
            // No response stored yet (QbxmlResponses still null) gives an empty sequence.
            foreach (var response in QbxmlResponses ?? Enumerable.Empty<byte[]>())
            {
                // Each stored byte array is parsed into a new XDocument only as the caller
                // enumerates, so enumerating twice parses everything twice.
                using (var mstream = new MemoryStream(response))
                {
                    var doc = XDocument.Load(mstream);
                    yield return doc;
                }
            }
        }

        //Checks valid element exists in response XML
        //If not, throws an XMLException
        protected static string GetElementValue(XNode xnode, string xpath,  bool throwOnError = true)
        {
            // The XPath is evaluated relative to xnode and only the first match is used. Its Value
            // is the element's concatenated text.
            var element = xnode.XPathSelectElement(xpath);
            if (element == null)
            {
                if (throwOnError)
                {
                    throw new XmlException(
                        $"Unable to locate element: {xpath}");
                }
                return null;
            }

            return element.Value;
        }

        /// <summary>
        /// A missing element or text that cannot be parsed gives null rather than an exception,
        /// because the lookup is made with throwOnError off.
        /// </summary>
        protected static DateTimeOffset? GetDate(XNode xnode, string xpath)
        {
            return GetDate(GetElementValue(xnode, xpath, false));
        }

        /// <summary>
        /// Accepts only the exact DateTimeOffsetFormat pattern in the invariant culture.
        /// AdjustToUniversal returns the result converted to UTC.
        /// </summary>
        private static DateTimeOffset? GetDate(string value)
        {
            DateTimeOffset parsedValue;
            if (!string.IsNullOrEmpty(value) &&
                DateTimeOffset.TryParseExact(value, DateTimeOffsetFormat, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out parsedValue))
            {
                return parsedValue;
            }
            return null;
        }

        /// <summary>
        /// Parses only the exact DateOnlyFormat pattern, and AssumeLocal treats a value without
        /// zone information as local time. Empty or non-matching text gives null.
        /// </summary>
        private static DateTime? GetDateOnly(string value)
        {
            DateTime parsedValue;
            if (!string.IsNullOrEmpty(value) &&
                DateTime.TryParseExact(value, DateOnlyFormat, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal,
                    out parsedValue))
            {
                return parsedValue;
            }
            return null;
        }

        /// <summary>
        /// Overload for types that have a parameterless constructor.
        /// </summary>
        public static T XElementTo<T>(XElement xElement) where T : new()
        {
            return XElementTo<T>(xElement, () => new T());
        }

        /// <summary>
        /// Fills every public property of T that has a setter from the element whose relative path
        /// is the property name with underscores turned into slashes. For example, a property
        /// AccountRef_ListID reads AccountRef/ListID. The caller's createNew supplies the instance,
        /// so types without a parameterless constructor can be filled too.
        /// </summary>
        public static T XElementTo<T>(XElement xElement, Func<T> createNew)
        {
            var returnValue = createNew();
            foreach (var propertyInfo in typeof(T).GetProperties().Where(x => x.GetSetMethod() != null))
            {
                // This lookup never throws; a missing element yields null, which each branch below
                // passes through or maps.
                var stringValue = GetElementValue(xElement, propertyInfo.Name.Replace('_', '/'), false);
                object value = stringValue;
                // Enumeration subclasses, dates and enums are tested first because each needs its
                // own parsing before the general Convert.ChangeType fallback.
                if (typeof(Enumeration).IsAssignableFrom(propertyInfo.PropertyType))
                {
                    if (value != null)
                        value = Enumeration.GuessFrom(stringValue, propertyInfo.PropertyType, false);
                }
                else if (propertyInfo.PropertyType == typeof(DateTimeOffset) || propertyInfo.PropertyType == typeof(DateTimeOffset?))
                {
                    value = GetDate(stringValue);
                }
                else if (propertyInfo.PropertyType == typeof(DateTime) || propertyInfo.PropertyType == typeof(DateTime?))
                {
                    value = GetDateOnly(stringValue);
                }
                else if (propertyInfo.PropertyType.IsGenericType && propertyInfo.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>)
                    && propertyInfo.PropertyType.GetGenericArguments().First().IsEnum)
                {
                    value = GetEnumValueNullable(stringValue, propertyInfo.PropertyType.GetGenericArguments().First());
                }
                else if (propertyInfo.PropertyType.IsEnum)
                {
                    value = GetEnumValueNullable(stringValue, propertyInfo.PropertyType);
                }
                else if (value != null)
                {
                    // Other types go through Convert.ChangeType, and a missing element leaves the
                    // value null.
                    value = Convert.ChangeType(value, propertyInfo.PropertyType);
                }

                propertyInfo.SetValue(returnValue, value, null);
            }
            return returnValue;
        }

        /// <summary>
        /// Empty text gives null, and a numeric string is used directly as the underlying value.
        /// Otherwise the integer key comes from the first entry of enumType.ToDictionary() whose
        /// string value equals the text, ignoring case. Example: "2" yields the enum value 2. If no
        /// entry matches, First throws InvalidOperationException.
        /// </summary>
        private static object GetEnumValueNullable(string enumString, Type enumType)
        {
            if (string.IsNullOrEmpty(enumString))
                return null;

            int result;
            if (!int.TryParse(enumString, out result))
            {
                result = enumType.ToDictionary()
                    .First(x => x.Value.Equals(enumString, StringComparison.OrdinalIgnoreCase)).Key;
            }
            return Enum.ToObject(enumType, result);
        }
    }
    
    /// <summary>
    /// WCF message contract that carries one serialized QuickbooksQuery. The two flags travel as
    /// message headers and the payload as the streamed body.
    /// </summary>
    [MessageContract]
    public class StreamedQuery
    {
        /// <summary>
        /// Payloads of 10000 bytes or fewer are sent uncompressed.
        /// </summary>
        private const int MinSizeToCompress = 10000;

        [MessageHeader]
        public bool IsCompressed { get; set; }
        [MessageHeader]
        public bool IsEmpty { get; set; }

        [MessageBodyMember]
        public Stream DataStream { get; set; }

        /// <summary>
        /// Runs Bootstrap.Init once before the type is first used, so it has run before any
        /// serialization here.
        /// </summary>
        static StreamedQuery()
        {
            Bootstrap.Init();
        }

        public static StreamedQuery FromQuickbooksQuery(QuickbooksQuery quickbooksQuery)
        {
            if (quickbooksQuery == null)
            {
                // A null query becomes an empty stream with IsEmpty set.
                return new StreamedQuery() { DataStream = new MemoryStream(0), IsEmpty = true };
            }
            var ms = new MemoryStream();
            Serializer.Serialize(ms, quickbooksQuery);

            // The stream is rewound so that compression and the receiver read it from the start.
            ms.Seek(0, SeekOrigin.Begin);
            if (ms.Length > MinSizeToCompress)
            {
                var compressedMs = ms.Compress();
                // The compressed copy is kept only if it is actually smaller; otherwise the raw
                // stream is sent.
                if (compressedMs.Length < ms.Length)
                {
                    return new StreamedQuery() { DataStream = compressedMs, IsCompressed = true };
                }
            }

            return new StreamedQuery() { DataStream = ms, IsCompressed = false };
        }

        /// <summary>
        /// Reverses FromQuickbooksQuery. It decompresses only when IsCompressed is set, then
        /// deserializes with protobuf-net as the abstract base type.
        /// </summary>
        public QuickbooksQuery ToQuickbooksQuery()
        {
            QuickbooksQuery query;
            if (IsCompressed)
            {
                using (var decompressedMs = DataStream.Decompress())
                {
                    query = Serializer.Deserialize<QuickbooksQuery>(decompressedMs);
                }
            }
            else
            {
                query = Serializer.Deserialize<QuickbooksQuery>(DataStream);
            }
            return query;
        }
    }
}
