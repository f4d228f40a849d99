namespace MelreNex.CyleBex.Shared.Enumeration {
  /// <summary>
  /// Plain holder of preformatted strings for the PDF lookups. Nothing here formats, validates or
  /// defaults a value.
  /// </summary>
  public class ReportInfo {
    /// <summary>
    /// Gets or sets the users's email.
    /// </summary>
    /// <value>The email.</value>
    public string Email { get; set; }

    /// <summary>
    /// Gets or sets the users's firstname.
    /// </summary>
    /// <value>The firstname.</value>
    public string FirstName { get; set; }

    /// <summary>
    /// Gets or sets the users's lastname.
    /// </summary>
    /// <value>The lastname.</value>
    public string Lastname { get; set; }

    /// <summary>
    /// Gets or sets the date.
    /// </summary>
    /// <value>The date.</value>
    public string Date { get; set; }

    /// <summary>
    /// Gets or sets the name of the company.
    /// </summary>
    /// <value>The name of the company.</value>
    public string CompanyName { get; set; }

    /// <summary>
    /// Gets or sets the reports relative dates range.
    /// </summary>
    /// <value>The reports relative dates range.</value>
    public string ReportRelativeDateRange { get; set; }

    /// <summary>
    /// Gets or sets the reports absolute date range.
    /// </summary>
    /// <value>The reports absolute date range.</value>
    public string ReportAbsoluteDateRange { get; set; }

    /// <summary>
    /// Gets or sets the type of the report.
    /// </summary>
    /// <value>The type of the report.</value>
    public string ReportType { get; set; }

    /// <summary>
    /// Gets or sets the report filters.
    /// </summary>
    /// <value>The report filters.</value>
    public string ReportFilters { get; set; }

    /// <summary>
    /// Gets or sets the report locations.
    /// </summary>
    /// <value>The report locations.</value>
    public string ReportLocations { get; set; }

    /// <summary>
    /// Gets or sets the report entities.
    /// </summary>
    /// <value>The report entities.</value>
    public string ReportEntities { get; set; }

    /// <summary>
    /// Gets or sets the report first entity.
    /// </summary>
    /// <value>The report first entity.</value>
    public string ReportFirstEntity { get; set; }

    /// <summary>
    /// Gets or sets the report closing dates.
    /// </summary>
    /// <value>The report closing dates.</value>
    public string ReportClosingDates { get; set; }

    /// <summary>
    /// Full report title that fills the %%ReportLongName%% token.
    /// </summary>
    public string ReportLongName { get; set; }

    /// <summary>
    /// Short title that fills %%ReportShortName%%. The lookup replaces double quotes in it with
    /// spaces.
    /// </summary>
    public string ReportShortName { get; set; }
  }
}
