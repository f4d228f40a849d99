/*
 * Reads the first row of the company file's DataFileInformation table, copies its fields onto this
 * query and then publishes the instance in the static QueriedInformation. AccountActivityQuery
 * reads CurrentFinancialYear from there, so this query has to be processed first; First throws if
 * the table is empty.
 */
using System.Linq;
using System.Runtime.Serialization;
using DormeRa.SyncClient.MYOB.Models;

namespace DormeRa.SyncService.Shared.MYOB.Queries {
  [DataContract]
  public class DataFileInformationQuery : MyobQuery {
    public static DataFileInformationQuery QueriedInformation;

    [DataMember(Order = 1)]
    public string CompanyName { get; set; }

    [DataMember(Order = 2)]
    public string Address { get; set; }

    [DataMember(Order = 3)]
    public int CurrentFinancialYear { get; set; }

    [DataMember(Order = 4)]
    public int StartMonthInFinancialYear { get; set; }

    [DataMember(Order = 5)]
    public int PeriodsPerYear { get; set; }

    [DataMember(Order = 6)]
    public string DataFileCountry { get; set; }

    [DataMember(Order = 7)]
    public string CompanyFileNumber { get; set; }

    public override bool ProcessByScheduler => false;

    public override string GetDetailsAfterSync() {
      return null;
    }

    public override void Process(SyncClient.MYOB.Connection.MyobConnection myobConnection) {
      var dataFileInformation = myobConnection.Query<DataFileInformation>("select * from DataFileInformation").First();

      CompanyName = dataFileInformation.CompanyName;
      Address = dataFileInformation.Address;
      CurrentFinancialYear = dataFileInformation.CurrentFinancialYear;

      // The start month is the month after LastMonthInFinancialYear, with 12 wrapping to 1.
      StartMonthInFinancialYear = dataFileInformation.LastMonthInFinancialYear + 1;
      if (StartMonthInFinancialYear == 13) {
        StartMonthInFinancialYear = 1;
      }

      PeriodsPerYear = dataFileInformation.PeriodsPerYear;
      DataFileCountry = dataFileInformation.DataFileCountry;
      CompanyFileNumber = dataFileInformation.CompanyFileNumber;
      QueriedInformation = this;
    }
  }
}
