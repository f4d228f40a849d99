/*
 * Tests for the shared enumeration classes, reporting helpers, extension methods, row mapping,
 * Excel template writing and sync-file identity types. Each test calls the library directly and
 * asserts on what it returns. There is no setup, but one test sets ReportInfo on a static
 * enumeration member, and that value stays set for the rest of the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DormeRa.SyncClient.ExternalConnections;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.Reporting;
using MelreNex.CyleBex.Shared.Reporting.DateHelpers;
using MelreNex.CyleBex.Shared.SharedExtensions;
using MelreNex.CyleBex.Shared.SharedUtility;
using MelreNex.CyleBex.Shared.SharedUtility.ExcelSerialization;
using NUnit.Framework;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.DataValidation.Contracts;

namespace DorraNex.Tests
{
    /// <summary>
    /// MelreNex.CyleBex.Shared and DormeRa.SyncClient.ExternalConnections through their own code.
    /// </summary>
    [TestFixture]
    public class SharedTests
    {
        [Test]
        public void GetAllKeepsDeclarationOrderAndFindsMembersOnTheContainingType()
        {
            // Unspecified (value 5) is declared last, after Malaysia (8): order is not by value.
            Assert.That(Enumeration.GetAll<CountryEnum>().Select(x => x.Abbreviation),
                Is.EqualTo(new[] { "USA", "CAN", "AUS", "NZL", "SGP", "HKG", "MYS", "UD" }));

            // Members are declared as fields of StateEnum, not of the nested USAState type, so
            // GetAll on the nested type has to search the containing type. The checks require
            // every returned member to be a USAState belonging to the United States, with Alabama
            // first by declaration.
            var usStates = Enumeration.GetAll<StateEnum.USAState>();
            Assert.That(usStates.First(), Is.SameAs(StateEnum.Alabama));
            Assert.That(usStates.All(x => x.Country == CountryEnum.UnitedStates && x is StateEnum.USAState));
        }

        [Test]
        public void FromValueFindsMembersAndRejectsUnknownValues()
        {
            // The implicit int conversion resolves to the existing member instance, so the check
            // uses SameAs rather than equality.
            FileType excel = 3;
            Assert.That(excel, Is.SameAs(FileType.Excel));
            // A null int? gives null instead of throwing, while an int that matches no member (42)
            // throws ArgumentException.
            Assert.That(Enumeration.FromValue<FileType>((int?)null), Is.Null);
            Assert.Throws<ArgumentException>(() => Enumeration.FromValue<FileType>(42));
            // The explicit byte conversion on AccountType also throws for an unknown value. The
            // unused variable is there only because a bare conversion is not a statement.
            Assert.Throws<ArgumentException>(() => { var unused = (AccountType)(byte)200; });
        }

        [Test]
        public void GuessFromMatchesValuesDisplayNamesAndCodes()
        {
            // With the flag false, GuessFrom tries the display name, then a short code, then the
            // numeric value (2 gives Canada), and returns null on a miss.
            Assert.That(Enumeration.GuessFrom<CountryEnum>("Canada", false), Is.SameAs(CountryEnum.Canada));
            // "AU" matches Australia even though its Abbreviation is "AUS", so a code other than
            // Abbreviation is also compared.
            Assert.That(Enumeration.GuessFrom<CountryEnum>("AU", false), Is.SameAs(CountryEnum.Australia));
            Assert.That(Enumeration.GuessFrom<CountryEnum>(2, false), Is.SameAs(CountryEnum.Canada));
            // Lowercase "ca" finds California, so the match ignores case.
            Assert.That(Enumeration.GuessFrom<StateEnum>("ca", false), Is.SameAs(StateEnum.California));
            // Month converts to byte as its month number, so October gives 10.
            Assert.That((byte)Enumeration.GuessFrom<Month>("October", false), Is.EqualTo(10));
            Assert.That(Enumeration.GuessFrom<Month>("Octember", false), Is.Null);
            // The Type-based overload with the flag true throws on " Canada": the leading space
            // prevents a match, and the miss becomes an exception.
            Assert.Throws<ArgumentException>(() => Enumeration.GuessFrom(" Canada", typeof(CountryEnum), true));
        }

        [Test]
        public void StateAndCountryLookups()
        {
            // The lowercase abbreviation "qld" is accepted.
            Assert.That(StateEnum.FromAbbrev("qld"), Is.SameAs(StateEnum.Queensland));
            // "WA" is shared; the US state is declared first.
            Assert.That(StateEnum.FromAbbrev("WA"), Is.SameAs(StateEnum.Washington));
            // An unknown abbreviation returns null rather than throwing.
            Assert.That(StateEnum.FromAbbrev("XX"), Is.Null);
            // A member's ToString output is text that FromDisplayName maps back to the same
            // member.
            Assert.That(Enumeration.FromDisplayName<CountryEnum>(CountryEnum.NewZealand.ToString()), Is.SameAs(CountryEnum.NewZealand));
            // A state's Country is the country member, and a state never compares equal to its
            // country even though both are enumerations.
            Assert.That(StateEnum.Ontario.Country == CountryEnum.Canada && StateEnum.Ontario != CountryEnum.Canada);
        }

        [Test]
        public void AccountTypesMatchByFieldNameAndSortByOrder()
        {
            // FindFrom accepts the field name in any case and also the spaced name.
            Assert.That(AccountType.FindFrom("costofgoodssold"), Is.SameAs(AccountType.CostOfGoodsSold));
            Assert.That(AccountType.FindFrom("Cost of Goods Sold"), Is.SameAs(AccountType.CostOfGoodsSold));
            // The key selector is the member itself, so the order follows AccountType's own
            // ordering rather than the alphabetical order of display names. CostOfGoodsSold
            // displays as "COGS" and sorts between Income and Expense.
            var sorted = new[] { AccountType.Expense, AccountType.Income, AccountType.CostOfGoodsSold }.ToSortedList(x => x, x => x.DisplayName);
            Assert.That(sorted.Values, Is.EqualTo(new[] { "Income", "COGS", "Expense" }));
            // IsAny is true when the receiver equals any of the arguments.
            Assert.That(AccountType.Income.IsAny(AccountType.OtherIncome, AccountType.Income));
        }

        [Test]
        public void DateRangeEndCoversItsWholeDayAndEqualityIgnoresReportType()
        {
            var range = new DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), ReportType.BalanceSheet);
            // The end date is given at midnight, yet IsInRange counts its whole day: 23:59:59 on
            // the last day is in, and the next midnight is out.
            Assert.That(range.IsInRange(new DateTime(2024, 1, 31, 23, 59, 59)));
            Assert.That(range.IsInRange(new DateTime(2024, 2, 1)), Is.False);
            // Equality ignores ReportType: a balance-sheet range equals one built without a report
            // type.
            Assert.That(range == new DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31)));
        }

        [Test]
        public void ModuleVersionConvertsToAndFromVersion()
        {
            // The implicit conversion from Version keeps all four parts.
            ModuleVersion fromVersion = new Version(1, 2, 3, 4);
            Assert.That(fromVersion.ToString(), Is.EqualTo("1.2.3.4"));
            Assert.That(new ModuleVersion("1.2.4") > new Version(1, 2, 3, 9));
            // A three-part string converts to a three-part Version whose Revision is -1, as
            // System.Version reports an unspecified component.
            Version threeParts = new ModuleVersion("2.0.1");
            Assert.That(threeParts, Is.EqualTo(new Version(2, 0, 1)));
            Assert.That(threeParts.Revision, Is.EqualTo(-1));
        }

        [Test]
        public void XSerializerRoundTripsAVersion()
        {
            var serializer = new XSerializer<ModuleVersion>();
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, new ModuleVersion("3.1.4.15"));
                // Serialize leaves the stream at its end, so it is rewound before Deserialize
                // reads it.
                stream.Seek(0, SeekOrigin.Begin);
                Assert.That(serializer.Deserialize(stream).ToString(), Is.EqualTo("3.1.4.15"));
            }
        }

        /// <summary>
        /// Target type for ObjectFromProperties: its property names are the column names that
        /// values are matched against.
        /// </summary>
        public class Row
        {
            public int Id { get; set; }
            public decimal Amount { get; set; }
            public TimeSpan Duration { get; set; }
            public ReportType Report { get; set; }
            public CountryEnum Country { get; set; }
            /// <summary>
            /// The annotation does not stop a null: the next test shows that DBNull for State ends
            /// in NullReferenceException.
            /// </summary>
            [NotNull] public StateEnum State { get; set; }
        }

        [Test]
        public void ObjectFromPropertiesConvertsRowValues()
        {
            var names = new List<string> { "Id", "Amount", "Duration", "Report", "Country", "State", "Extra" };
            // Values pair with names by position. The long 7 becomes int, "12.50" becomes decimal,
            // 1500 becomes a TimeSpan of 1.5 seconds (read as milliseconds), "BalanceSheet" maps
            // by name, "NZ" maps by code to NewZealand and "TX" to Texas. "Extra" has no property
            // and is ignored.
            var row = new ObjectFromProperties<Row>().GetItem(new List<object> { 7L, "12.50", 1500, "BalanceSheet", "NZ", "TX", "dropped" }, names);
            Assert.That(row.Id, Is.EqualTo(7));
            Assert.That(row.Amount, Is.EqualTo(12.5m));
            Assert.That(row.Duration, Is.EqualTo(TimeSpan.FromSeconds(1.5)));
            Assert.That(row.Report, Is.EqualTo(ReportType.BalanceSheet));
            Assert.That(row.Country, Is.SameAs(CountryEnum.NewZealand));
            Assert.That(row.State, Is.SameAs(StateEnum.Texas));

            // With the constructor argument true, a column that has no property throws
            // DataMisalignedException instead of being skipped.
            Assert.Throws<DataMisalignedException>(() => new ObjectFromProperties<Row>(true).GetItem(new List<object> { 1, "x" }, new List<string> { "Id", "Extra" }));
            Assert.Throws<NullReferenceException>(() => new ObjectFromProperties<Row>().GetItem(new List<object> { DBNull.Value }, new List<string> { "State" }));
        }

        [Test]
        public void ObjectFromPropertiesMapsASingleColumnToANullableValue()
        {
            // For a non-class target, the single column is converted directly: the long 7 becomes
            // 7, and DBNull becomes null.
            var mapper = new ObjectFromProperties<int?>();
            Assert.That(mapper.GetItem(new List<object> { 7L }, new List<string> { "Id" }), Is.EqualTo(7));
            Assert.That(mapper.GetItem(new List<object> { DBNull.Value }, new List<string> { "Id" }), Is.Null);
        }

        [Test]
        public void PdfEntitiesTokenTakesTheReportsEntities()
        {
            // Setting ReportInfo on the static member changes what its Replace returns; the token
            // takes ReportEntities, not ReportLocations.
            PDFLookUpEnum.ReportEntitiesList.ReportInfo = new ReportInfo { ReportLocations = "North, South", ReportEntities = "Acme Ltd, Acme Pty" };
            Assert.That(PDFLookUpEnum.ReportEntitiesList.Replace, Is.EqualTo("Acme Ltd, Acme Pty"));
        }

        [Test]
        public void ExtensionsGiveTheSameResultOnEveryEnumerationAndAnyKeyLength()
        {
            // DistinctBy keeps the first item per key in source order, so "avocado" is dropped
            // after "apple". The result is enumerated twice (Count, then equality), and both
            // passes must agree.
            var firstPerLetter = new[] { "apple", "avocado", "banana" }.DistinctBy(x => x[0]);
            Assert.That(firstPerLetter.Count(), Is.EqualTo(2));
            Assert.That(firstPerLetter, Is.EqualTo(new[] { "apple", "banana" }));

            // A repeated key continues from its previous match, so "{name}" is found at 5 and then
            // at 13. The absent key gives -1, "{total}" gives 25, and the one-character "." gives
            // 32.
            Assert.That("Dear {name}, {name} owes {total}.".DistinctIndexOf(new[] { "{name}", "{missing}", "{name}", "{total}", "." }),
                Is.EqualTo(new[] { 5, -1, 13, 25, 32 }));

            var list = new List<int> { 1, 2, 3, 4 };
            // Matching items are removed from the list in place and returned in reverse list
            // order: 4, then 2.
            var removed = list.RemoveAndReturn(x => x % 2 == 0);
            Assert.That(list, Is.EqualTo(new[] { 1, 3 }));
            Assert.That(removed, Is.EqualTo(new[] { 4, 2 }));
            // A null predicate throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => list.RemoveAndReturn(null));
        }

        /// <summary>
        /// Each ToExcel attribute gives a header, a column position and an optional validation.
        /// NotInSheet has no attribute and is not written.
        /// </summary>
        public class SheetRow
        {
            /// <summary>
            /// The properties are declared out of order on purpose; the position argument, not
            /// declaration order, decides the column.
            /// </summary>
            [ToExcel("Amount", 3, ExcelValidationType.Set.AsCurrency)] public decimal Amount { get; set; }
            [ToExcel("Name", 1, ExcelValidationType.Set.AsString)] public string Name { get; set; }
            [ToExcel("Count", 2, ExcelValidationType.Set.AsInt)] public int Count { get; set; }
            [ToExcel("Memo", 4)] public string Memo { get; set; }
            public string NotInSheet { get; set; }
        }

        [Test]
        public void ExcelSerializerWritesTheHeadersInOrderWithEachColumnsValidation()
        {
            // GenerateFor returns a stream holding a workbook whose sheet takes the name passed to
            // the constructor, and EPPlus reopens it from that stream.
            using (var stream = new ExcelSerializer("Rows").GenerateFor(new SheetRow()))
            using (var package = new ExcelPackage(stream))
            {
                var sheet = package.Workbook.Worksheets["Rows"];
                // Headers follow the positions Name, Count, Amount, Memo, and column 5 stays empty
                // because NotInSheet is not written.
                Assert.That(Enumerable.Range(1, 5).Select(c => sheet.Cells[1, c].Value), Is.EqualTo(new object[] { "Name", "Count", "Amount", "Memo", null }));
                var rules = sheet.DataValidations.ToDictionary(x => x.Address.Address);
                // A validation is applied to rows 2 to 5000 of each column that has a validation
                // set; Memo has none, so its column D has no rule.
                Assert.That(rules.Keys, Is.EquivalentTo(new[] { "A2:A5000", "B2:B5000", "C2:C5000" }));
                var name = (IExcelDataValidationInt)rules["A2:A5000"];
                // AsString becomes a text-length rule (length greater than 0), and AsInt below
                // becomes a whole-number rule (value greater than 0).
                Assert.That((name.ValidationType.Type, name.Operator, name.Formula.Value), Is.EqualTo((eDataValidationType.TextLength, ExcelDataValidationOperator.greaterThan, 0)));
                var count = (IExcelDataValidationInt)rules["B2:B5000"];
                Assert.That((count.ValidationType.Type, count.Operator, count.Formula.Value), Is.EqualTo((eDataValidationType.Whole, ExcelDataValidationOperator.greaterThan, 0)));
                // Two decimal places at most, in the validated cell (relative to the range's first cell).
                Assert.That(((IExcelDataValidationCustom)rules["C2:C5000"]).Formula.ExcelFormula, Is.EqualTo("C2=INT(C2*100)/100"));
            }
        }

        [Test]
        public void SyncKeysAreFreshSha512Hex()
        {
            var first = FileIdUtility.GenerateSyncKey(@"C:\Books\Company.qbw");
            // 128 uppercase hex digits is the length of a SHA-512 hash.
            Assert.That(first, Does.Match("^[0-9A-F]{128}$"));
            // A second call with the same path gives a different key, so the key does not depend
            // on the path alone.
            Assert.That(FileIdUtility.GenerateSyncKey(@"C:\Books\Company.qbw"), Is.Not.EqualTo(first));
        }

        [Test]
        public void FileIdsAreEqualOnIdGuidAndKeyOnly()
        {
            var guid = Guid.NewGuid();
            // MaxSyncYearsAllowed and SyncReqIsQBD play no part in equality or the hash code.
            var fileId = new FileId(5, guid, "KEY") { MaxSyncYearsAllowed = 9, SyncReqIsQBD = true };
            Assert.That(fileId == new FileId(5, guid, "KEY"));
            Assert.That(fileId.GetHashCode(), Is.EqualTo(new FileId(5, guid, "KEY").GetHashCode()));
            // The sync key is compared case-sensitively.
            Assert.That(fileId != new FileId(5, guid, "key"));
            // The operators accept null on either side without throwing.
            Assert.That(fileId != null && (FileId)null == null);
        }
    }
}
