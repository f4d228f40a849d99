/*
 * Tests the shared sync-service code. It checks that file links, locations and every registered
 * Query subtype survive the packed binary formats, and it runs several queries against a copy of
 * Sample.qbw.xml through QbIConnection. Bootstrap.Init runs once before all the tests. Each test
 * gets its own copy of the sample in SetUp and loses it in TearDown, so a test that edits the file
 * affects no other.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using AutoMapper;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncService.Shared;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.Reporting;
using MelreNex.CyleBex.Shared.SharedUtility;
using NUnit.Framework;
using ProtoBuf;
using ProtoBuf.Meta;

namespace DorraNex.Tests
{
    /// <summary>
    /// DormeRa.SyncService.Shared: Bootstrap, the wire format of links and queries, and the
    /// QuickBooks queries run against the QuickBooks stand-in (a temporary copy of its sample file).
    /// </summary>
    [TestFixture]
    public class SyncServiceSharedTests
    {
        /// <summary>
        /// A GUID-named file in the temp folder, so tests never share a copy.
        /// </summary>
        private string _companyFile;

        [OneTimeSetUp]
        public void Init() => Bootstrap.Init();

        [SetUp]
        public void CopySampleFile()
        {
            _companyFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".qbw.xml");
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "Sample.qbw.xml"), _companyFile);
        }

        [TearDown]
        public void DeleteFile() => File.Delete(_companyFile);

        /// <summary>
        /// Opens the copy, lets the query fill its own result properties, then disposes the
        /// connection before the test reads those properties or TearDown deletes the file.
        /// </summary>
        private void Process(Query query)
        {
            using (var connection = new QbIConnection(_companyFile))
            {
                connection.OpenConnection();
                query.ProcessUsing(connection);
            }
        }

        [Test]
        public void FileLinksSurviveProtobufAndLzma()
        {
            var links = new[]
            {
                new FileLinks.Link { FilePath = @"C:\Company\Harbour Lane.qbw", LocationId = 12 },
                new FileLinks.Link { FilePath = @"\\server\share\Second.qbw", LocationId = 40 }
            };

            // FromLinks packs the links and GetLinks unpacks them; both links must come back in
            // their original order.
            CollectionAssert.AreEqual(links, FileLinks.FromLinks(links).GetLinks());
        }

        [Test]
        public void LocationsSurviveTheCompressedStreamAndMapForClassLinking()
        {
            // Exactly MinLocationsToCompress locations, the count at which FromLocations
            // compresses, as IsCompressed confirms.
            var locations = Enumerable.Range(1, LocationStream.MinLocationsToCompress).Select(i => new Location
            {
                Id = i, Name = "Store " + i, FileType = FileType.QuickBooksByClass, ClassListId = "80000001-" + i,
                Address = new AddressModel { City = "Portland", State = StateEnum.Oregon, Country = CountryEnum.UnitedStates }
            }).ToList();

            var stream = LocationStream.FromLocations(locations);
            Assert.That(stream.IsCompressed, Is.True);
            // The unpacked locations are mapped by AutoMapper into LocationForClass.
            var forClass = Mapper.Map<IList<LocationForClass>>(stream.GetLocations());

            Assert.That(forClass.Select(x => x.ClassListId), Is.EqualTo(locations.Select(x => x.ClassListId)));
            // Enumeration values come back as the same member instances, hence SameAs.
            Assert.That(forClass.Last().FileType, Is.SameAs(FileType.QuickBooksByClass));
            Assert.That(forClass.Last().Address.State, Is.SameAs(StateEnum.Oregon));
            // None of the freshly mapped items is flagged ShouldUpdate.
            Assert.That(forClass.Any(x => x.ShouldUpdate), Is.False);
        }

        [Test]
        public void EveryRegisteredQuerySurvivesTheUploadFormat()
        {
            // Leaves walks protobuf-net's registered subtype tree under Query. The count floor
            // keeps a lost registration from passing with an empty loop.
            var types = Leaves(RuntimeTypeModel.Default[typeof(Query)]).ToList();
            Assert.That(types.Count, Is.GreaterThan(30));
            var timestamp = new DateTimeOffset(2020, 3, 5, 14, 7, 9, TimeSpan.FromHours(10));

            foreach (var type in types)
            {
                // Every concrete subtype needs a public parameterless constructor for Activator.
                var query = (Query)Activator.CreateInstance(type);
                query.FileIdModel = new FileIdModel(5, Guid.NewGuid(), "key");
                // The first of the query's own ValidFileTypes, so the value is one the query
                // accepts.
                query.SyncingFileType = query.ValidFileTypes.First();
                query.CurrentSyncTimestamp = timestamp;
                query.RemainingQueries = 3;

                // As WebRequestHelper.ProtobufPostToProtobuf sends it: protobuf of the object, then LZMA.
                Query back;
                using (var pb = new MemoryStream())
                {
                    Serializer.Serialize(pb, (object)query);
                    // The stream is rewound so the compressor reads the whole serialized query.
                    pb.Seek(0L, SeekOrigin.Begin);
                    using (var packed = SevenZipHelper.Compress(pb))
                    using (var unpacked = SevenZipHelper.Decompress(packed))
                        back = Serializer.Deserialize<Query>(unpacked);
                }

                Assert.That(back.GetType(), Is.EqualTo(type));
                Assert.That(back.FileIdModel.Guid, Is.EqualTo(query.FileIdModel.Guid), type.Name);
                Assert.That(back.SyncingFileType, Is.SameAs(query.SyncingFileType), type.Name);
                // DateTimeOffset equality compares instants only, so the +10 hour offset is
                // checked separately.
                Assert.That(back.CurrentSyncTimestamp, Is.EqualTo(timestamp).And.Property("Offset").EqualTo(timestamp.Offset), type.Name);
                Assert.That(back.RemainingQueries, Is.EqualTo(3), type.Name);
            }
        }

        /// <summary>
        /// Abstract types are skipped, but their subtypes are still walked.
        /// </summary>
        private static IEnumerable<Type> Leaves(MetaType metaType)
        {
            if (!metaType.Type.IsAbstract)
                yield return metaType.Type;
            foreach (var subType in metaType.GetSubtypes())
                foreach (var type in Leaves(subType.DerivedType))
                    yield return type;
        }

        [Test]
        public void InitialQueryReadsHostCompanyAndHomeCurrency()
        {
            var query = new InitialQuery();
            Process(query);

            Assert.That(query.QuickbooksVersion, Is.EqualTo("QuickBooks Pro 2022 (32.0)"));
            Assert.That(query.IsAutomaticLogin, Is.False);
            Assert.That(query.FiscalMonth, Is.EqualTo(1));
            Assert.That(query.IsMultiCurrencyOn, Is.True);
            Assert.That(query.CurrencyCode, Is.EqualTo("USD"));
            // One label for each timed request; with multi-currency on, the currency query is
            // timed as well.
            Assert.That(query.QuickbooksTimesInfo, Is.EqualTo(new[] { "Host/Company/Preferences/CompanyActivity query", "Currency Query" }));
        }

        [Test]
        public void InitialQueryFallsBackWithoutMultiCurrencyOrAutomaticLogin()
        {
            // The copy is edited to remove the home currency reference and the automatic-login
            // flag, and to turn multi-currency off.
            var doc = XDocument.Load(_companyFile);
            doc.Descendants("HomeCurrencyRef").Remove();
            doc.Descendants("IsAutomaticLogin").Remove();
            doc.Descendants("IsMultiCurrencyOn").Single().Value = "false";
            doc.Save(_companyFile);

            var query = new InitialQuery();
            Process(query);

            // Missing elements read as null, the currency code still comes out as USD, and only
            // one timed request is recorded.
            Assert.That(query.IsAutomaticLogin, Is.Null);
            Assert.That(query.HomeCurrencyListId, Is.Null);
            Assert.That(query.CurrencyCode, Is.EqualTo("USD"));
            Assert.That(query.QuickbooksTimes.Count, Is.EqualTo(1));
        }

        [Test]
        public void AccountQueryKeepsTheAccountsOfQuickBooksTypes()
        {
            var query = new AccountQuery();
            Process(query);

            // The single response holds every account, and each AccountType must be the QbxmlName
            // of an AccountType marked ValidForQuickbooks.
            var accounts = query.GetQbxmlResponses().Single().Descendants("AccountRet").ToList();
            var validTypes = MelreNex.CyleBex.Shared.Enumeration.Enumeration.GetAll<AccountType>()
                .Where(x => x.ValidForQuickbooks).Select(x => x.QbxmlName).ToList();
            Assert.That(accounts, Is.Not.Empty);
            Assert.That(accounts.Select(x => (string)x.Element("AccountType")), Is.All.AnyOf(validTypes.ToArray()));
            Assert.That(query.QueryProcessTime, Is.Not.Null);
        }

        [Test]
        public void FinancialReportQueryAnswersEveryReportItAsksFor()
        {
            var month = new DateTime(2026, 3, 1);
            var query = new FinancialReportQuery
            {
                FileIdModel = new FileIdModel(5, Guid.NewGuid(), "key"),
                StartReportDate = month,
                CurrentSyncTimestamp = new DateTimeOffset(month.AddDays(20)),
                QBXMLReportBasis = "Accrual",
                QBXMLAmountColumn = "Amount"
            };
            Process(query);

            // Flattens the answer elements of every stored response.
            var answers = query.GetQbxmlResponses().SelectMany(x => x.Root.Element("QBXMLMsgsRs").Elements()).ToList();
            Assert.That(answers.Select(x => (string)x.Attribute("statusSeverity")), Is.All.EqualTo("Info"));
            // Each requestID starts with the report type's value before "|", and the distinct
            // values must be exactly these six report types.
            var reportTypes = answers.Select(x => int.Parse(((string)x.Attribute("requestID")).Split('|')[0])).Distinct();
            Assert.That(reportTypes, Is.EquivalentTo(new[]
            {
                ReportType.BalanceSheet, ReportType.TrialBalance, ReportType.ExpenseByVendor, ReportType.SalesByCustomer,
                ReportType.ProfitAndLoss, ReportType.Budget
            }.Select(x => x.GetReportTypeValue())));
            Assert.That(answers.Where(x => x.Name == "GeneralSummaryReportQueryRs").SelectMany(x => x.Descendants("DataRow")), Is.Not.Empty);
            // A query that has finished reports "Finished.".
            Assert.That(query.GetDetailsAfterSync(), Is.EqualTo("Finished."));
        }

        [Test]
        public void RetainedEarningsQueryReadsJournalAmountsUnderACommaDecimalCulture()
        {
            // The thread culture is saved and restored in finally so other tests keep their own.
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as the decimal separator, yet the amounts must still come out
            // with points.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var query = new RetainedEarningsQuery();
                Process(query);

                // The sample's journal lines on Retained Earnings: a debit of 2000.00, a credit of 500.00.
                var amounts = query.GetQbxmlResponses().Single().Descendants("ColData").Where(x => (string)x.Attribute("colID") == "3");
                // The debit appears negative and the credit positive.
                Assert.That(amounts.Select(x => (string)x.Attribute("value")), Is.EqualTo(new[] { "-2000.00", "500.00" }));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Test]
        public void AQueryThatStoredNoResponseReadsNone()
        {
            // Starting beyond the budget range (the end of next year), the report query asks QuickBooks nothing.
            var query = new FinancialReportQuery
            {
                FileIdModel = new FileIdModel(5, Guid.NewGuid(), "key"),
                StartReportDate = new DateTime(DateTime.Today.Year + 3, 1, 1),
                CurrentSyncTimestamp = DateTimeOffset.Now,
                QBXMLReportBasis = "Accrual",
                QBXMLAmountColumn = "Amount"
            };
            Process(query);

            // With nothing stored, GetQbxmlResponses is empty rather than null.
            Assert.That(query.GetQbxmlResponses(), Is.Empty);
        }
    }
}
