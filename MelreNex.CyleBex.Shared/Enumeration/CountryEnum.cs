/*
 * Defines a fixed set of countries, each a private nested subclass instance exposed as a public
 * static readonly field carrying a numeric value, display name, three-letter abbreviation and
 * two-letter ISO code. Because the constructor is private, only the nested classes can derive, so
 * no code outside this type can add a country. Matching a guessed input checks the ISO code first,
 * then the abbreviation, then falls back to the base class check.
 */
using System;
using JetBrains.Annotations;

namespace MelreNex.CyleBex.Shared.Enumeration
{
    [Serializable]
    public abstract class CountryEnum : Enumeration
    {
        /// <summary>
        /// Private so that only the nested country classes below can call it, keeping the set
        /// closed to the declared fields.
        /// </summary>
        private CountryEnum(int value, string displayName, string abbreviation, string iso) : base(value, displayName)
        {
            Abbreviation = abbreviation;
            ISO = iso;
        }

        public string ISO { get; private set; }
        public string Abbreviation { get; private set; }

        public string Name
        {
            get { return DisplayName; }
        }

        /// <summary>
        /// Both checks are ordinal and case-sensitive, and a non-string input becomes null through
        /// the as cast, so it cannot match a non-null code. For example "CA" matches Canada by ISO,
        /// "CAN" matches by abbreviation, and "ca" matches neither and is left to the base check.
        /// </summary>
        protected override bool MatchesGuessFrom(object anything)
        {
            var isoMatch = (string.Equals(ISO, anything as string, StringComparison.Ordinal));
            if (isoMatch)
                return isoMatch;

            var abbreviationMatch = (string.Equals(Abbreviation, anything as string, StringComparison.Ordinal));
            return abbreviationMatch || base.MatchesGuessFrom(anything);
        }

        [System.Serializable]
        private class UnitedStatesCountryEnum : CountryEnum
        {
            public UnitedStatesCountryEnum()
                : base(1, "United States", "USA", "US")
            {
            }
        }

        [System.Serializable]
        private class CanadaCountryEnum : CountryEnum
        {
            public CanadaCountryEnum()
                : base(2, "Canada", "CAN", "CA")
            {
            }
        }

        [System.Serializable]
        private class AustraliaCountryEnum : CountryEnum
        {
            public AustraliaCountryEnum()
                : base(3, "Australia", "AUS", "AU")
            {
            }
        }

        [System.Serializable]
        private class NewZealandCountryEnum : CountryEnum
        {
            public NewZealandCountryEnum()
                : base(4, "New Zealand", "NZL", "NZ")
            {
            }
        }

        [System.Serializable]
        private class UnspecifiedCountryEnum : CountryEnum
        {
            /// <summary>
            /// Uses "UD" for both abbreviation and ISO, so either comparison in MatchesGuessFrom
            /// matches it.
            /// </summary>
            public UnspecifiedCountryEnum()
                : base(5, "Unspecified", "UD", "UD")
            {
            }
        }


        [System.Serializable]
        private class SingaporeCountryEnum : CountryEnum
        {
            public SingaporeCountryEnum()
                : base(6, "Singapore", "SGP", "SG")
            {
            }
        }

        [System.Serializable]
        private class HongKongCountryEnum : CountryEnum
        {
            public HongKongCountryEnum()
                : base(7, "Hong Kong", "HKG", "HK")
            {
            }
        }

        [System.Serializable]
        private class MalaysiaCountryEnum : CountryEnum
        {
            public MalaysiaCountryEnum()
                : base(8, "Malaysia", "MYS", "MY")
            {
            }
        }

        /// <summary>
        /// The fields are declared in a different order from their numeric values, with Unspecified
        /// (5) declared last.
        /// </summary>
        [UsedImplicitly]
        public static readonly CountryEnum UnitedStates = new UnitedStatesCountryEnum();
        [UsedImplicitly]
        public static readonly CountryEnum Canada = new CanadaCountryEnum();
        [UsedImplicitly]
        public static readonly CountryEnum Australia = new AustraliaCountryEnum();
        [UsedImplicitly]
        public static readonly CountryEnum NewZealand = new NewZealandCountryEnum();
        [UsedImplicitly]
        public static readonly CountryEnum Singapore = new SingaporeCountryEnum();
        [UsedImplicitly]
        public static readonly CountryEnum HongKong = new HongKongCountryEnum();
        [UsedImplicitly]
        public static readonly CountryEnum Malaysia = new MalaysiaCountryEnum();
        [UsedImplicitly]
        public static readonly CountryEnum Unspecified = new UnspecifiedCountryEnum();
    }
}
