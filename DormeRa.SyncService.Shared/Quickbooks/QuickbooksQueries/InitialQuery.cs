/*
 * Runs a two-step startup exchange with QuickBooks and records host, company, preference and
 * currency facts as data members. The flags _processedFirstQuery and _processedCurrencyQuery make
 * GetQbxml and ProcessQbxmlResponse alternate. First comes the combined host, company, preferences
 * and activity request, then an optional currency lookup, and after that GetQbxml returns null.
 * The currency step is skipped when preferences give no home currency ListID.
 * GetQuickbooksTimesInfo names whichever step is current.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Linq;
using MelreNex.CyleBex.Shared.Enumeration;
using DormeRa.SyncService.Shared.Quickbooks.Utility;

namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
  [DataContract]
  public class InitialQuery : QuickbooksQuery, IPerformMultipleClientRequests
  {
    private bool _processedFirstQuery;
    private bool _processedCurrencyQuery;

    public override bool ProcessByScheduler => false;

    [DataMember(Order = 1)]
    public bool IsCanadianQuickbooks { get; set; }

    [DataMember(Order = 2)]
    public string FileMode { get; set; }

    [DataMember(Order = 3)]
    public string QuickbooksVersion { get; set; }

    [DataMember(Order = 4)]
    public bool? IsAutomaticLogin { get; set; }

    [DataMember(Order = 5)]
    public byte FiscalMonth { get; set; }

    [DataMember(Order = 6)]
    public IList<TimeSpan> QuickbooksTimes { get; set; }

    [DataMember(Order = 7)]
    public IList<string> QuickbooksTimesInfo { get; set; }

    [DataMember(Order = 8)]
    public string CurrencyCode { get; set; }

    [DataMember(Order = 9)]
    public string HomeCurrencyListId { get; set; }

    [DataMember(Order = 10)]
    public bool IsMultiCurrencyOn { get; set; }

    public string GetQuickbooksTimesInfo()
    {
      if (!this._processedFirstQuery)
        return "Host/Company/Preferences/CompanyActivity query";
      return !this._processedCurrencyQuery ? "Currency Query" : "N/A";
    }

    protected override Qbxml GetQbxml()
    {
      if (!this._processedFirstQuery)
        return new Qbxml(new XElement("HostQueryRq"), new XElement("CompanyQueryRq", new XElement("IncludeRetElement", "FirstMonthFiscalYear")), new XElement("PreferencesQueryRq", new XElement("IncludeRetElement", "MultiCurrencyPreferences")), new XElement("CompanyActivityQueryRq"));
      // The currency lookup uses the HomeCurrencyListId stored by the preferences step. Returning
      // null once both flags are set ends the exchange.
      return !this._processedCurrencyQuery ? new Qbxml(new XElement[1]
      {
        new XElement("CurrencyQueryRq", new XElement("ListID", this.HomeCurrencyListId), new XElement("IncludeRetElement", "CurrencyCode"))
      }) : null;
    }

    protected override void ProcessQbxmlResponse(XDocument xdoc)
    {
      if (!this._processedFirstQuery)
      {
        // The flag is set before parsing, so if a parser throws, the next GetQbxml call moves on
        // to the currency request instead of repeating the first one.
        this._processedFirstQuery = true;
        this.ProcessHostQuery(xdoc);
        // Order matters here because ProcessHostQuery sets IsCanadianQuickbooks, which
        // ProcessPreferencesQuery reads when it picks a default currency.
        this.ProcessCompanyQuery(xdoc);
        this.ProcessPreferencesQuery(xdoc);
      }
      else
      {
        // Any response arriving after both steps are done is ignored.
        if (this._processedCurrencyQuery)
          return;
        this._processedCurrencyQuery = true;
        this.ProcessCurrencyQuery(xdoc);
      }
    }

    private void ProcessHostQuery(XDocument xdoc)
    {
      // The ordinal comparison is case-sensitive, so only the exact text "CA" marks the host as
      // Canadian.
      this.IsCanadianQuickbooks = string.Equals(InitialQuery.GetElementValue(xdoc, "//HostRet/Country", true), "CA", StringComparison.Ordinal);
      this.FileMode = InitialQuery.GetElementValue(xdoc, "//HostRet/QBFileMode");
      // A product name with major version 13 and minor version 0 produces "Name (13.0)".
      this.QuickbooksVersion = string.Format("{0} ({1}.{2})", InitialQuery.GetElementValue(xdoc, "//HostRet/ProductName"), InitialQuery.GetElementValue(xdoc, "//HostRet/MajorVersion"), InitialQuery.GetElementValue(xdoc, "//HostRet/MinorVersion"));
      string elementValue = InitialQuery.GetElementValue(xdoc, "//HostRet/IsAutomaticLogin", false);
      bool result;
      // Missing or non-boolean text leaves IsAutomaticLogin null, which GetDetailsAfterSync shows
      // as "N/A".
      if (string.IsNullOrEmpty(elementValue) || !bool.TryParse(elementValue, out result))
        return;
      this.IsAutomaticLogin = new bool?(result);
    }

    private void ProcessCompanyQuery(XDocument xdoc)
    {
      string month = InitialQuery.GetElementValue(xdoc, "//FirstMonthFiscalYear", true);
      Month fiscalMonth = Enumeration.GuessFrom<Month>(month, false);
      // An unrecognised month name aborts processing with an exception that includes the raw
      // string.
      if (fiscalMonth == null)
        throw new Exception("Unable to find month value for string: " + month);
      this.FiscalMonth = (byte) fiscalMonth;
    }

    private void ProcessPreferencesQuery(XDocument xdoc)
    {
      // bool.Parse throws on anything other than a true or false string, so a malformed flag
      // aborts the first step.
      this.IsMultiCurrencyOn = bool.Parse(InitialQuery.GetElementValue(xdoc, "//IsMultiCurrencyOn", true));
      this.HomeCurrencyListId = InitialQuery.GetElementValue(xdoc, "//HomeCurrencyRef/ListID", false);
      // When a home currency ListID is present, the code leaves the currency step pending. When it
      // is absent, it defaults to CAD for Canadian hosts and USD otherwise, and marks the currency
      // step done so the next GetQbxml returns null.
      if (!string.IsNullOrEmpty(this.HomeCurrencyListId))
        return;
      this.CurrencyCode = this.IsCanadianQuickbooks ? "CAD" : "USD";
      this._processedCurrencyQuery = true;
    }

    private void ProcessCurrencyQuery(XDocument xdoc)
    {
      string elementValue = InitialQuery.GetElementValue(xdoc, "//CurrencyRet/CurrencyCode");
      // An empty currency code in the response is treated as fatal, and the exception names the
      // ListID that was looked up.
      if (string.IsNullOrEmpty(elementValue))
        throw new Exception("Unable to locate home currency list id: " + this.HomeCurrencyListId);
      this.CurrencyCode = elementValue;
    }

    /// <summary>
    /// FiscalMonth is printed as its stored byte value, and a null auto-login flag appears as
    /// "N/A".
    /// </summary>
    public override string GetDetailsAfterSync() => string.Format("File Mode: {0}, IsCanadian: {1}, QbVer: {2}, AutoLogin: {3}, FiscalMonth: {4}, HomeCurrencyListId: {5}, CurrencyCode: {6}", this.FileMode, this.IsCanadianQuickbooks, this.QuickbooksVersion, !this.IsAutomaticLogin.HasValue ? "N/A" : this.IsAutomaticLogin.Value.ToString(), this.FiscalMonth, this.HomeCurrencyListId, this.CurrencyCode);
  }
}
