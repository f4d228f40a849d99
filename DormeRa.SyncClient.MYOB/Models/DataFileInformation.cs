/*
 * Holds a company file's identity, address and financial-year settings (year, last month, periods
 * per year) as plain settable properties with no logic or checks.
 */
namespace DormeRa.SyncClient.MYOB.Models
{
    /// <summary>
    /// The company file's single DataFileInformation row.
    /// </summary>
    public class DataFileInformation
    {
        public string CompanyName { get; set; }
        public string Address { get; set; }
        public int CurrentFinancialYear { get; set; }
        public int LastMonthInFinancialYear { get; set; }
        public int PeriodsPerYear { get; set; }
        public string DataFileCountry { get; set; }
        public string CompanyFileNumber { get; set; }
    }
}
