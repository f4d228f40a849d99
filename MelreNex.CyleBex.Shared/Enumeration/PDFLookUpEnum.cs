/*
 * Defines a closed set of placeholder tokens for PDF text, each a private nested subclass with a
 * fixed number and a %%Name%% display name. Each token is a static singleton whose Replace reads
 * one field from the ReportInfo assigned to it, so a caller sets ReportInfo on a token before
 * reading Replace; a token with no ReportInfo throws NullReferenceException from Replace. Because
 * the tokens are shared statics, a ReportInfo set on one is seen by every later reader of that
 * same token.
 */
using System;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;

namespace MelreNex.CyleBex.Shared.Enumeration {
  [Serializable]
  public abstract class PDFLookUpEnum : Enumeration
  {
    /// <summary>
    /// UsedImplicitly tells JetBrains code analysis that these fields count as used even where
    /// nothing refers to them by name.
    /// </summary>
    [UsedImplicitly]
    public static readonly PDFLookUpEnum CurrentUserEmail = new CurrentUserEmailLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum CurrentFirstName = new CurrentFirstNameLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum CurrentLastName = new CurrentLastNameLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum CurrentCompanyName = new CurrentCompanyLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum CurrentDate = new CurrentDateLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum RelativeDateRange = new ReportDateRelative();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum AbsoluteDateRange = new ReportDateAbsolute();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum ReportType = new ReportTypeLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum ReportFilters = new ReportFiltersLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum ReportLocationsList = new ReportLocationsLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum ReportEntitiesList = new ReportEntitiesLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum ReportFirstEntity = new ReportFirstEntityLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum ReportClosingDateList = new ReportClosingDateLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum ReportTitle = new ReportTitleLookup();
    [UsedImplicitly]
    public static readonly PDFLookUpEnum ReportShort = new ReportTitleShort();

    /// <summary>
    /// Being private, this constructor lets only the nested classes derive, so the fifteen tokens
    /// declared here are the whole set; their values run from 1 to 15, each used once.
    /// </summary>
    private PDFLookUpEnum(int value, [NotNull] string displayName) : base(value, displayName) { }

    /// <summary>
    /// Holds the source of every Replace value; it is mutable state on a shared singleton, not
    /// something passed per call.
    /// </summary>
    public ReportInfo ReportInfo { get; set; }

    /// <summary>
    /// Percent-encodes each percent sign, e.g. "%%Today%%" becomes "%25%25Today%25%25".
    /// </summary>
    public string EncodedDisplayName => DisplayName.Replace("%", "%25");

    /// <summary>
    /// Each subclass maps to exactly one ReportInfo property, and the result is null when that
    /// property is null.
    /// </summary>
    public abstract string Replace { get; }
    protected override bool MatchesGuessFrom(object anything) => false;

    private class CurrentUserEmailLookup : PDFLookUpEnum
    {
        internal CurrentUserEmailLookup() : base(1, "%%MyEmail%%") { }

        public override string Replace => ReportInfo.Email;
    }
    
    private class CurrentFirstNameLookup : PDFLookUpEnum
    {
        internal CurrentFirstNameLookup() : base(2, "%%MyFirstName%%") { }

        public override string Replace => ReportInfo.FirstName;
    }
    
    private class CurrentLastNameLookup : PDFLookUpEnum
    {
        internal CurrentLastNameLookup() : base(3, "%%MyLastName%%") { }

        public override string Replace => ReportInfo.Lastname;
    }
    
    private class CurrentCompanyLookup : PDFLookUpEnum
    {
        internal CurrentCompanyLookup() : base(4, "%%CurrentCompany%%") { }

        public override string Replace => ReportInfo.CompanyName;
    }
    
    private class CurrentDateLookup : PDFLookUpEnum
    {
        internal CurrentDateLookup() : base(5, "%%Today%%") { }

        public override string Replace => ReportInfo.Date;
    }

    private class ReportDateRelative : PDFLookUpEnum
    {
      internal ReportDateRelative() : base(6, "%%ReportRelativeDateRange%%") { }

      public override string Replace => ReportInfo.ReportRelativeDateRange;
    }

    private class ReportDateAbsolute : PDFLookUpEnum
    {
      internal ReportDateAbsolute() : base(7, "%%ReportDateRange%%") { }

      public override string Replace => ReportInfo.ReportAbsoluteDateRange;
    }

    private class ReportTypeLookup : PDFLookUpEnum
    {
      internal ReportTypeLookup() : base(8, "%%ReportType%%") { }

      public override string Replace => ReportInfo.ReportType;
    }

    private class ReportFiltersLookup : PDFLookUpEnum
    {
      internal ReportFiltersLookup() : base(9, "%%ReportFilters%%") { }

      public override string Replace => ReportInfo.ReportFilters;
    }

    private class ReportLocationsLookup : PDFLookUpEnum
    {
      internal ReportLocationsLookup() : base(10, "%%ReportLocations%%") { }

      public override string Replace => ReportInfo.ReportLocations;
    }

    private class ReportClosingDateLookup : PDFLookUpEnum
    {
      internal ReportClosingDateLookup() : base(11, "%%ReportClosingDates%%") { }

      public override string Replace => ReportInfo.ReportClosingDates;
    }

    private class ReportTitleLookup : PDFLookUpEnum
    {
      internal ReportTitleLookup() : base(12, "%%ReportLongName%%") { }

      public override string Replace => ReportInfo.ReportLongName;
    }

    private class ReportTitleShort : PDFLookUpEnum
    {
      internal ReportTitleShort() : base(13, "%%ReportShortName%%") { }

      /// <summary>
      /// Double quotes become spaces, so 'Q1 "Final"' gives 'Q1  Final ', with each quote position
      /// kept as a space; a null short name stays null through the ?. operator.
      /// </summary>
      public override string Replace => ReportInfo.ReportShortName?.Replace('"', ' ');
    }

    /// <summary>
    /// These two are numbered 14 and 15 although their static fields are declared before the
    /// closing-date and title tokens, so the numbers do not follow the declaration order above.
    /// </summary>
    private class ReportEntitiesLookup : PDFLookUpEnum
    {
      internal ReportEntitiesLookup() : base(14, "%%ReportEntities%%") { }

      public override string Replace => ReportInfo.ReportEntities;
    }

    private class ReportFirstEntityLookup : PDFLookUpEnum
    {
      internal ReportFirstEntityLookup() : base(15, "%%ReportFirstEntity%%") { }

      public override string Replace => ReportInfo.ReportFirstEntity;
    }
  }
}
