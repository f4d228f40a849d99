using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using DormeRa.SyncClient.MYOB.Connection;
using DormeRa.SyncClient.MYOB.Models;
using DormeRa.SyncService.Shared.MYOB.Queries;
using NUnit.Framework;

namespace DorraNex.Tests
{
    /// <summary>
    /// The MYOB module (007) and the MYOB queries (006) through the AccountRight driver stand-in: Debian's
    /// SQLite ODBC driver registered as MYOAU1001 (build.sh), on a company file built from stubs/Myob/company.sql.
    /// </summary>
    [TestFixture]
    public class MyobTests
    {
        private const string Driver = "MYOAU1001";
        private string _companyFile;

        [OneTimeSetUp]
        public void BuildCompanyFile()
        {
            var dir = new DirectoryInfo(TestContext.CurrentContext.TestDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "Myob", "company.sql")))
                dir = dir.Parent;
            _companyFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".myo");
            using (var sqlite = Process.Start(new ProcessStartInfo("sqlite3", _companyFile) { UseShellExecute = false, RedirectStandardInput = true }))
            {
                sqlite.StandardInput.Write(File.ReadAllText(Path.Combine(dir.FullName, "stubs", "Myob", "company.sql")));
                sqlite.StandardInput.Close();
                sqlite.WaitForExit();
            }
        }

        [OneTimeTearDown]
        public void DeleteCompanyFile() => File.Delete(_companyFile);

        private static MyobConnection Open(string file) => new MyobConnection(Driver, file, "Administrator", new SecureString());

        [Test]
        public void DriverListHasTheRegisteredAccountRightDriverOnly()
        {
            Assert.That(MyobDriverList.Get(), Has.Member(Driver).And.No.Member("SQLite3"));
            Assert.That(MyobDriverList.GetAccountRightVersions(Driver).Single().Driver, Is.EqualTo(Driver));
        }

        [Test]
        public void MissingFileIsRefused()
        {
            using (var connection = Open("/nonexistent/Company.myo"))
            {
                Assert.That(connection.CanConnect, Is.False);
                Assert.Throws<OdbcException>(() => connection.Query<DataFileInformation>("select CompanyName from DataFileInformation"));
            }
        }

        [Test]
        public void MyobQueriesProcessTheCompanyFile()
        {
            using (var connection = Open(_companyFile))
            {
                var info = new DataFileInformationQuery();
                info.ProcessUsing(connection);
                Assert.That(new object[] { info.CompanyName, info.CurrentFinancialYear, info.StartMonthInFinancialYear }, Is.EqualTo(new object[] { "Clearwater Demo Pty Ltd", 2026, 7 }));

                var accounts = new AccountQuery();
                accounts.ProcessUsing(connection);
                // Level 1 and 2 headers are dropped; a level-3 header names its children.
                Assert.That(accounts.Accounts.Select(x => x.FullName), Has.Member("Bank Accounts:Cheque Account").And.No.Member("Current Assets"));
                Assert.That(accounts.Accounts.Single(x => x.Name == "Retained Earnings").SpecialAccountType, Is.EqualTo(MelreNex.CyleBex.Shared.Reporting.SpecialAccountType.RetainedEarnings));

                var activity = new AccountActivityQuery { FiscalMonth = info.StartMonthInFinancialYear, CurrentSyncTimestamp = DateTimeOffset.Now };
                activity.ProcessUsing(connection);
                // Sales (income, sign flipped) for July 2026 from two journal lines; the cheque account's running balance.
                Assert.That(activity.Items.Single(x => x.MyobAccountId == 14 && x.Date == new DateTime(2026, 7, 1)).Amount, Is.EqualTo(3000m));
                Assert.That(activity.Items.Single(x => x.MyobAccountId == 3 && x.Date == new DateTime(2026, 8, 1)).Amount, Is.EqualTo(7920m));
            }
        }
    }
}
