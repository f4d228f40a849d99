/*
 * Defines a closed set of states, provinces and territories, each holding an integer value, a
 * display name, an abbreviation and the country it belongs to. Every entry is a static readonly
 * field built through one of the nested country subclasses. Each of those subclasses fixes the
 * Country it passes to the private base constructor, except NotApplicbleState, which takes the
 * country as an argument. FromAbbrev looks up an entry by abbreviation, ignoring case, and
 * MatchesGuessFrom applies the same test to any object. Abbreviations repeat across countries, so
 * an abbreviation alone does not always pick one entry; the Value, or Country together with
 * Abbreviation, does.
 */
using JetBrains.Annotations;
using System;
using System.Linq;

namespace MelreNex.CyleBex.Shared.Enumeration
{
    /// <summary>
    /// Set of US States.  Using this enumeration will allows us to house other meta-data needed for other parts of our application.
    /// This has good utility for Business Rules, such as applying sales tax model driven off of State or applying compliance for a specific state.
    /// </summary>
    [Serializable]
    public abstract class StateEnum : Enumeration
    {
        /// <summary>
        /// Private, so only types nested inside StateEnum can derive from it. Each nested subclass
        /// supplies its own fixed Country here, so covering a new country means adding a nested
        /// subclass or another NotApplicbleState instance.
        /// </summary>
        private StateEnum(int value, string displayName, string abbreviation, CountryEnum country) : base(value, displayName)
        {
            // Both properties have private setters and are assigned only in this constructor, so
            // an entry's abbreviation and country stay fixed after construction.
            Abbreviation = abbreviation;
            Country = country;
        }

        #region Static Instances of Properties


        /// <summary>
        /// Values 1 to 51 cover the fifty states plus the District of Columbia in alphabetical
        /// order. Across the whole list, values run from 1 to 93 with none repeated or skipped, so
        /// a new entry needs a value not already in use.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum Alabama           = new USAState(1, "Alabama", "AL");
        [UsedImplicitly] public static readonly StateEnum Alaska            = new USAState(2, "Alaska", "AK");
        [UsedImplicitly] public static readonly StateEnum Arizona           = new USAState(3, "Arizona", "AZ");
        [UsedImplicitly] public static readonly StateEnum Arkansas          = new USAState(4, "Arkansas", "AR");
        [UsedImplicitly] public static readonly StateEnum California        = new USAState(5, "California", "CA");
        [UsedImplicitly] public static readonly StateEnum Colorado          = new USAState(6, "Colorado", "CO");
        [UsedImplicitly] public static readonly StateEnum Connecticut       = new USAState(7, "Connecticut", "CT");
        [UsedImplicitly] public static readonly StateEnum Delaware          = new USAState(8, "Delaware", "DE");
        /// <summary>
        /// DC takes 9, between Delaware and Florida. It is a USAState, so its Country is
        /// UnitedStates like any state.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum DistrictOfColumbia    = new USAState(9, "District of Columbia", "DC");
        [UsedImplicitly] public static readonly StateEnum Florida           = new USAState(10, "Florida", "FL");
        [UsedImplicitly] public static readonly StateEnum Georgia           = new USAState(11, "Georgia", "GA");
        /// <summary>
        /// Guam takes 72, after Unspecified (71), even though it is declared between Georgia and
        /// Hawaii. Northern Mariana Islands (73), Puerto Rico (74) and Virgin Islands (75) are out
        /// of order in the same way; all four are USAState entries with Country UnitedStates.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum Guam              = new USAState(72, "Guam", "GU");
        [UsedImplicitly] public static readonly StateEnum Hawaii            = new USAState(12, "Hawaii", "HI");
        [UsedImplicitly] public static readonly StateEnum Idaho             = new USAState(13, "Idaho", "ID");
        [UsedImplicitly] public static readonly StateEnum Illinois          = new USAState(14, "Illinois", "IL");
        [UsedImplicitly] public static readonly StateEnum Indiana           = new USAState(15, "Indiana", "IN");
        [UsedImplicitly] public static readonly StateEnum Iowa              = new USAState(16, "Iowa", "IA");
        [UsedImplicitly] public static readonly StateEnum Kansas            = new USAState(17, "Kansas", "KS");
        [UsedImplicitly] public static readonly StateEnum Kentucky          = new USAState(18, "Kentucky", "KY");
        [UsedImplicitly] public static readonly StateEnum Louisiana         = new USAState(19, "Louisiana", "LA");
        [UsedImplicitly] public static readonly StateEnum Maine             = new USAState(20, "Maine", "ME");
        [UsedImplicitly] public static readonly StateEnum Maryland          = new USAState(21, "Maryland", "MD");
        [UsedImplicitly] public static readonly StateEnum Massachusetts     = new USAState(22, "Massachusetts", "MA");
        [UsedImplicitly] public static readonly StateEnum Michigan          = new USAState(23, "Michigan", "MI");
        [UsedImplicitly] public static readonly StateEnum Minnesota         = new USAState(24, "Minnesota", "MN");
        [UsedImplicitly] public static readonly StateEnum Mississippi       = new USAState(25, "Mississippi", "MS");
        [UsedImplicitly] public static readonly StateEnum Missouri          = new USAState(26, "Missouri", "MO");
        [UsedImplicitly] public static readonly StateEnum Montana           = new USAState(27, "Montana", "MT");
        [UsedImplicitly] public static readonly StateEnum Nebraska          = new USAState(28, "Nebraska", "NE");
        [UsedImplicitly] public static readonly StateEnum Nevada            = new USAState(29, "Nevada", "NV");
        [UsedImplicitly] public static readonly StateEnum NewHampshire      = new USAState(30, "New Hampshire", "NH");
        [UsedImplicitly] public static readonly StateEnum NewJersey         = new USAState(31, "New Jersey", "NJ");
        [UsedImplicitly] public static readonly StateEnum NewMexico         = new USAState(32, "New Mexico", "NM");
        [UsedImplicitly] public static readonly StateEnum NewYork           = new USAState(33, "New York", "NY");
        [UsedImplicitly] public static readonly StateEnum NorthCarolina     = new USAState(34, "North Carolina", "NC");
        [UsedImplicitly] public static readonly StateEnum NorthDakota       = new USAState(35, "North Dakota", "ND");
        [UsedImplicitly] public static readonly StateEnum NorthernMarianaIslands = new USAState(73, "Northern Mariana Islands", "MP");
        [UsedImplicitly] public static readonly StateEnum Ohio              = new USAState(36, "Ohio", "OH");
        [UsedImplicitly] public static readonly StateEnum Oklahoma          = new USAState(37, "Oklahoma", "OK");
        [UsedImplicitly] public static readonly StateEnum Oregon            = new USAState(38, "Oregon", "OR");
        [UsedImplicitly] public static readonly StateEnum Pennsylvania      = new USAState(39, "Pennsylvania", "PA");
        [UsedImplicitly] public static readonly StateEnum RhodeIsland       = new USAState(40, "Rhode Island", "RI");
        [UsedImplicitly] public static readonly StateEnum PuertoRico        = new USAState(74, "Puerto Rico", "PR");
        [UsedImplicitly] public static readonly StateEnum SouthCarolina     = new USAState(41, "South Carolina", "SC");
        [UsedImplicitly] public static readonly StateEnum SouthDakota       = new USAState(42, "South Dakota", "SD");
        [UsedImplicitly] public static readonly StateEnum Tennessee         = new USAState(43, "Tennessee", "TN");
        [UsedImplicitly] public static readonly StateEnum Texas             = new USAState(44, "Texas", "TX");
        [UsedImplicitly] public static readonly StateEnum Utah              = new USAState(45, "Utah", "UT");
        [UsedImplicitly] public static readonly StateEnum Vermont           = new USAState(46, "Vermont", "VT");
        [UsedImplicitly] public static readonly StateEnum VirginIslands     = new USAState(75, "Virgin Islands", "VI");
        [UsedImplicitly] public static readonly StateEnum Virginia          = new USAState(47, "Virginia", "VA");
        /// <summary>
        /// "WA" is also the abbreviation of WesternAustralia. FromAbbrev("wa") returns whichever of
        /// the two GetAll&lt;StateEnum&gt;() yields first, so only Country or Value tells them
        /// apart.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum Washington        = new USAState(48, "Washington", "WA");
        [UsedImplicitly] public static readonly StateEnum WestVirginia      = new USAState(49, "West Virginia", "WV");
        [UsedImplicitly] public static readonly StateEnum Wisconsin         = new USAState(50, "Wisconsin", "WI");
        [UsedImplicitly] public static readonly StateEnum Wyoming           = new USAState(51, "Wyoming", "WY");

        /// <summary>
        /// Canadian provinces take 52 to 61, and all of them get CountryEnum.Canada through the
        /// CanadianProvince constructor.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum Alberta           = new CanadianProvince(52, "Alberta", "AB");
        [UsedImplicitly] public static readonly StateEnum BritishColumbia   = new CanadianProvince(53, "British Columbia", "BC");
        [UsedImplicitly] public static readonly StateEnum Manitoba          = new CanadianProvince(54, "Manitoba", "MB");
        [UsedImplicitly] public static readonly StateEnum NewBrunswick      = new CanadianProvince(55, "New Brunswick", "NB");
        [UsedImplicitly] public static readonly StateEnum Newfoundland      = new CanadianProvince(56, "Newfoundland", "NL");
        [UsedImplicitly] public static readonly StateEnum NovaScotia        = new CanadianProvince(57, "Nova Scotia", "NS");
        [UsedImplicitly] public static readonly StateEnum Ontario           = new CanadianProvince(58, "Ontario", "ON");
        [UsedImplicitly] public static readonly StateEnum PrinceEdwardIsland    = new CanadianProvince(59, "Prince Edward Island", "PE");
        [UsedImplicitly] public static readonly StateEnum Quebec            = new CanadianProvince(60, "Quebec", "QC");
        [UsedImplicitly] public static readonly StateEnum Saskatchewan      = new CanadianProvince(61, "Saskatchewan", "SK");

        /// <summary>
        /// Australian states and territories take 62 to 69 and mix three-letter codes with
        /// two-letter and mixed-case ones.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum AustralianCapitalTerritory        = new AustralianState(62, "Australian Capital Territory", "ACT");
        [UsedImplicitly] public static readonly StateEnum NewSouthWales                     = new AustralianState(63, "New South Wales", "NSW");
        [UsedImplicitly] public static readonly StateEnum NorthernTerritory                 = new AustralianState(64, "Northern Territory", "NT");
        /// <summary>
        /// "Qld", "Tas" and "Vic" are mixed case, but every comparison in this class uses
        /// OrdinalIgnoreCase, so FromAbbrev("QLD") and FromAbbrev("qld") both return Queensland.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum Queensland                        = new AustralianState(65, "Queensland", "Qld");
        [UsedImplicitly] public static readonly StateEnum SouthAustralia                    = new AustralianState(66, "South Australia", "SA");
        [UsedImplicitly] public static readonly StateEnum Tasmania                          = new AustralianState(67, "Tasmania", "Tas");
        [UsedImplicitly] public static readonly StateEnum Victoria                          = new AustralianState(68, "Victoria", "Vic");
        /// <summary>
        /// Shares "WA" with Washington; they differ only in Country and in Value (69 against 48).
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum WesternAustralia                  = new AustralianState(69, "Western Australia", "WA");

        /// <summary>
        /// The only New Zealand entry, with display name "Not Applicable", abbreviation "NA" and
        /// Country NewZealand. It shares both strings with NotApplicbleHK and NotApplicbleSG, so
        /// the three differ only in Value (70, 76, 77) and Country, and FromAbbrev("NA") can return
        /// just one of them.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum NotApplicableNZ                   = new NewZealandState(70, "Not Applicable", "NA");

        /// <summary>
        /// The only UnspecifiedState, value 71. It carries CountryEnum.Unspecified and the
        /// abbreviation "UD".
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum Unspecified                       = new UnspecifiedState(71, "Unspecified", "UD");

        /// <summary>
        /// Hong Kong and Singapore both use NotApplicbleState, which takes the country as a
        /// parameter, so one subclass serves both. The New Zealand entry with the same strings is
        /// built through NewZealandState instead.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum NotApplicbleHK                    = new NotApplicbleState(76, "Not Applicable", "NA", CountryEnum.HongKong);
        [UsedImplicitly] public static readonly StateEnum NotApplicbleSG                    = new NotApplicbleState(77, "Not Applicable", "NA", CountryEnum.Singapore);



        /// <summary>
        /// Malaysian entries take 78 to 93 with three-letter codes. None of these codes matches any
        /// other abbreviation in the list, so FromAbbrev resolves each one to a single entry.
        /// </summary>
        [UsedImplicitly] public static readonly StateEnum KualaLumpurMY                     = new MalaysiaState(78, "Kuala Lumpur", "KUL");
        [UsedImplicitly] public static readonly StateEnum LabuanMY                          = new MalaysiaState(79, "Labuan", "LBN");
        [UsedImplicitly] public static readonly StateEnum PutrajayaMY                       = new MalaysiaState(80, "Putrajaya", "PJY");
        [UsedImplicitly] public static readonly StateEnum JohorMY                           = new MalaysiaState(81, "Johor", "JHR");
        [UsedImplicitly] public static readonly StateEnum KedahMY                           = new MalaysiaState(82, "Kedah", "KDH");
        [UsedImplicitly] public static readonly StateEnum KelantanMY                        = new MalaysiaState(83, "Kelantan", "KTN");
        [UsedImplicitly] public static readonly StateEnum MalaccaMY                         = new MalaysiaState(84, "Malacca", "MLK");
        [UsedImplicitly] public static readonly StateEnum NegeriSembilanMY                  = new MalaysiaState(85, "Negeri Sembilan", "NSN");
        [UsedImplicitly] public static readonly StateEnum PahangMY                          = new MalaysiaState(86, "Pahang", "PHG");
        [UsedImplicitly] public static readonly StateEnum PerakMY                           = new MalaysiaState(87, "Perak", "PRK");
        [UsedImplicitly] public static readonly StateEnum PerlisMY                          = new MalaysiaState(88, "Perlis", "PLS");
        [UsedImplicitly] public static readonly StateEnum PenangMY                          = new MalaysiaState(89, "Penang", "PNG");
        [UsedImplicitly] public static readonly StateEnum SabahMY                           = new MalaysiaState(90, "Sabah", "SBH");
        [UsedImplicitly] public static readonly StateEnum SarawakMY                         = new MalaysiaState(91, "Sarawak", "SRW");
        [UsedImplicitly] public static readonly StateEnum SelangorMY                        = new MalaysiaState(92, "Selangor", "SGR");
        [UsedImplicitly] public static readonly StateEnum TerengganuMY                      = new MalaysiaState(93, "Terengganu", "TRG");
        #endregion

        #region State Isn't Applicable

        /// <summary>
        /// This is primarily used for International companies that should not apply state
        /// </summary>
        [Serializable]
        public class NotApplicbleState : StateEnum
        {
            /// <summary>
            /// Unlike the other subclasses, this constructor takes the country from the caller, so
            /// a single type covers several countries; the two instances declared pass HongKong and
            /// Singapore.
            /// </summary>
            public NotApplicbleState(int value, string displayName, string abbreviation, CountryEnum country) : base(value, displayName, abbreviation, country)
            {
            }
        }
        #endregion

        #region Unspecified State

        /// <summary>
        /// This is an unspecified state place holder for cases where a company has been imported from a third party system and does not 
        /// know what state or country it is based in.
        /// </summary>
        [Serializable]
        public class UnspecifiedState : StateEnum
        {
            /// <summary>
            /// Fixes Country to CountryEnum.Unspecified, so CountryId for the Unspecified entry
            /// equals CountryEnum.Unspecified.Value.
            /// </summary>
            public UnspecifiedState(int value, string displayName, string abbreviation) : base(value, displayName, abbreviation, CountryEnum.Unspecified)
            {
            }
        }
        #endregion

        #region New Zealand States Definition
        //New Zealand Idiosyncracy: Doesn just about any reference to State effectively months the company in the global application so they use NA instead
        //You still need to select a state when you Register, therefore we will set it to NA
        [Serializable]
        public class NewZealandState : StateEnum
        {
            /// <summary>
            /// Fixes Country to NewZealand; NotApplicableNZ is the only instance declared.
            /// </summary>
            public NewZealandState(int value, string displayName, string abbrev) : base(value, displayName, abbrev, CountryEnum.NewZealand)
            {
            }
        }
        #endregion

        #region Australian States Definition
        /// <summary>
        /// SerializableAttribute is declared with Inherited set to false, so each nested subclass
        /// carries its own [Serializable]. Without it, serializers that require the attribute would
        /// refuse instances of that subclass even though StateEnum is marked.
        /// </summary>
        [Serializable]
        public class AustralianState : StateEnum
        {
            /// <summary>
            /// Fixes Country to Australia for the entries with values 62 to 69.
            /// </summary>
            public AustralianState(int value, string displayName, string abbrev) : base(value, displayName, abbrev, CountryEnum.Australia)
            {
            }
        }
        #endregion

        #region Canadian Provinces
        [Serializable]
        public class CanadianProvince : StateEnum
        {
            /// <summary>
            /// Fixes Country to Canada for the entries with values 52 to 61.
            /// </summary>
            public CanadianProvince(int value, string displayName, string abbrev) : base(value, displayName, abbrev, CountryEnum.Canada)
            {
            }
        }
        #endregion

        #region US States Definition

        [Serializable]
        public class USAState : StateEnum
        {
            /// <summary>
            /// Fixes Country to UnitedStates for values 1 to 51 and the territories 72 to 75.
            /// </summary>
            public USAState(int value, string displayName, string abbrev) : base(value, displayName, abbrev, CountryEnum.UnitedStates)
            {
            }
        }
        #endregion

        #region Malaysian States/Federal Territories

        [Serializable]
        public class MalaysiaState : StateEnum
        {
            /// <summary>
            /// Fixes Country to Malaysia for the entries with values 78 to 93.
            /// </summary>
            public MalaysiaState(int value, string displayName, string abbrev) : base(value, displayName, abbrev, CountryEnum.Malaysia)
            {
            }
        }
        #endregion

        #region Class Properties

        /// <summary>
        /// The Country for this State
        /// </summary>
        [NotNull]
        public CountryEnum Country { get; private set; }
        /// <summary>
        /// The Standard Abbreviateion for the state
        /// </summary>
        [NotNull]
        public virtual string Abbreviation { get; private set; }
        /// <summary>
        /// Returns DisplayName unchanged, so for the three "Not Applicable" entries the name does
        /// not show which country is meant.
        /// </summary>
        [UsedImplicitly] public string Name => DisplayName;

        /// <summary>
        /// Gets the Country ID for a specific State
        /// </summary>
        public int CountryId => Country.Value;

        /// <summary>
        /// Get the State Enum from the specified Abbreviation
        /// </summary>
        /// <param name="abbrev">The State Abbreviation such as AL,AK,CA, etc.  If abbreviation is not recognized then it returns null</param>
        public static StateEnum FromAbbrev(string abbrev)
        {
            // Scans every entry GetAll<StateEnum>() yields and returns the first whose
            // Abbreviation equals abbrev, ignoring case; if none matches, FirstOrDefault gives
            // null. A null or empty abbrev matches none of the declared entries, because all of
            // them have non-empty abbreviations. For shared abbreviations ("NA" three times, "WA"
            // twice) the result depends on GetAll's order, not on country. Example: "ca" returns
            // California, and "xx" returns null.
            return GetAll<StateEnum>().FirstOrDefault(x => string.Equals(x.Abbreviation, abbrev, StringComparison.OrdinalIgnoreCase));
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Applies the same case-insensitive abbreviation test as FromAbbrev to an arbitrary
        /// object. Anything that is not a string becomes null through "as" and so never equals a
        /// non-empty abbreviation: the int 5 does not match California (value 5), but "ca" does.
        /// </summary>
        protected override bool MatchesGuessFrom(object anything)
        {
            return string.Equals(anything as string, Abbreviation, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
