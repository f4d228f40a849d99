/*
 * Supplies role and entity terms in four wordings, one for each VocabDictionaryType: Legacy,
 * Accountant, Franchise and QBOA. Each static entry is an instance of its own nested subclass,
 * whose constructor fills a VocabItem with the four singular terms. GetVocabByDictionaryType picks
 * one term, and GetPluralVocabByDictionaryType appends "s" unless a subclass overrides it. The
 * plural overrides either derive from the singular or return fixed strings, so editing a term in a
 * VocabItem does not always change the matching plural.
 */
using System;
using JetBrains.Annotations;

namespace MelreNex.CyleBex.Shared.Enumeration
{
    /// <summary>
    /// SerializableAttribute is not inherited, so each nested subclass repeats it.
    /// </summary>
    [Serializable]
    public abstract class VocabEnum : Enumeration
    {
        /// <summary>
        /// Private, so only the nested subclasses below can derive, and each must also supply
        /// _VocabOptions.
        /// </summary>
        private VocabEnum(int value, [NotNull] string displayName) : base(value, displayName)
        {
        }

        #region Static Instances of Properties

        /// <summary>
        /// Values 1 to 9 are unique. The display name passed here is separate from the VocabItem
        /// terms: BusinessManager shows "Manager", while its Legacy term is "Business Manager".
        /// </summary>
        [UsedImplicitly] public static readonly VocabEnum Company           = new CompanyVocab(1, "Company");
        [UsedImplicitly] public static readonly VocabEnum Location          = new LocationVocab(2, "Location");
        /// <summary>
        /// Still built from FranchiseVocab, which is marked [Obsolete] and points to CompanyVocab.
        /// </summary>
        [UsedImplicitly] public static readonly VocabEnum Franchise         = new FranchiseVocab(3, "Franchise");
        [UsedImplicitly] public static readonly VocabEnum BusinessManager   = new BusinessManagerVocab(4, "Manager");
        [UsedImplicitly] public static readonly VocabEnum CompanyViewer     = new CompanyViewerVocab(5, "Company Viewer");
        [UsedImplicitly] public static readonly VocabEnum LocationViewer    = new LocationViewerVocab(6, "Location Viewer");
        [UsedImplicitly] public static readonly VocabEnum Contributor       = new ContributorVocab(7, "Contributor");
        [UsedImplicitly] public static readonly VocabEnum NAICS             = new NAICSVocab(8, "NAICS");
         [UsedImplicitly] public static readonly VocabEnum Staff             = new CompanyStaffVocab(9, "Company Level Staff");
        /// <summary>
        /// Holds one singular term per dictionary type. GetVocabByDictionaryType reads exactly one
        /// of these properties for each case, and LegacyValue also serves any value not covered by
        /// a case.
        /// </summary>
        public class VocabItem
        {
            public string LegacyValue { get; set; }
            public string AccountantValue { get; set; }
            public string FranchiseValue { get; set; }
            public string QBOAValue { get; set; }
        }
        [Serializable]
        public class CompanyVocab : VocabEnum
        {
            /// <summary>
            /// The VocabItem is assigned in the constructor body, which runs after the base
            /// constructor, so _VocabOptions is still null while the base is being constructed.
            /// </summary>
            public CompanyVocab(int value, [NotNull] string displayName) : base(value, displayName)
            {
                _VocabOptions = new VocabItem()
                {
                    LegacyValue = "Company",
                    AccountantValue = "Client",
                    FranchiseValue = "Company",
                    QBOAValue = "File"
                };
            }

            protected override VocabItem _VocabOptions { get; set; }

            /// <summary>
            /// Accountant is derived from the term ("Client" + "s" gives "Clients"). QBOA returns
            /// the fixed "Files". Legacy, Franchise and any other type return the fixed
            /// "Companies", since appending "s" to "Company" would give "Companys".
            /// </summary>
            public override string GetPluralVocabByDictionaryType(VocabDictionaryType vocabDictionaryType)
            {
                if (vocabDictionaryType == VocabDictionaryType.Accountant)
                {
                    return _VocabOptions.AccountantValue + "s";
                }

                if (vocabDictionaryType == VocabDictionaryType.QBOA)
                {
                    return "Files";
                }
                return "Companies";
            }
        }
        [Serializable]
        public class LocationVocab : VocabEnum
        {
            public LocationVocab(int value, [NotNull] string displayName) : base(value, displayName)
            {
                _VocabOptions = new VocabItem()
                {
                    LegacyValue = "Location",
                    AccountantValue = "Entity",
                    FranchiseValue = "Entity",
                    QBOAValue = "File"
                };
            }

            protected override VocabItem _VocabOptions { get; set; }

            /// <summary>
            /// Accountant and Franchise give "Entities", the -ies form of "Entity". Legacy gives
            /// "Locations", and any other type, QBOA included, gives "Files". None of these
            /// branches read _VocabOptions.
            /// </summary>
            public override string GetPluralVocabByDictionaryType(VocabDictionaryType vocabDictionaryType)
            {
                if (vocabDictionaryType == VocabDictionaryType.Accountant)
                {
                    return "Entities";
                }

                if (vocabDictionaryType == VocabDictionaryType.Franchise)
                {
                    return "Entities";
                }

                if (vocabDictionaryType == VocabDictionaryType.Legacy)
                {
                    return "Locations";
                }
                return "Files";
            }
        }
        [Serializable]
        [Obsolete("Refer to CompanyVocab")]
        public class FranchiseVocab : VocabEnum
        {
            public FranchiseVocab(int value, [NotNull] string displayName) : base(value, displayName)
            {
                _VocabOptions = new VocabItem()
                {
                    LegacyValue = "Franchise",
                    AccountantValue = "Company",
                    FranchiseValue = "Company",
                    QBOAValue = "File"
                };
            }

            protected override VocabItem _VocabOptions { get; set; }

            /// <summary>
            /// Accountant and Franchise give the fixed "Companies". Every other type, QBOA
            /// included, takes LegacyValue plus "s", so the result there is "Franchises".
            /// </summary>
            public override string GetPluralVocabByDictionaryType(VocabDictionaryType vocabDictionaryType)
            {
                if (vocabDictionaryType == VocabDictionaryType.Accountant)
                {
                    return "Companies";
                }
                if (vocabDictionaryType == VocabDictionaryType.Franchise)
                {
                    return "Companies";
                }
                return _VocabOptions.LegacyValue + "s";
            }
        }
        [Serializable]
        public class BusinessManagerVocab : VocabEnum
        {
            public BusinessManagerVocab(int value, [NotNull] string displayName) : base(value, displayName)
            {
                _VocabOptions = new VocabItem()
                {
                    LegacyValue = "Business Manager",
                    AccountantValue = "Manager",
                    FranchiseValue = "Manager",
                    QBOAValue = "Manager"
                };
            }

            /// <summary>
            /// No plural override, so the base appends "s": Legacy gives "Business Managers", and
            /// the other three give "Managers".
            /// </summary>
            protected override VocabItem _VocabOptions { get; set; }
        }
        [Serializable]
        public class CompanyViewerVocab : VocabEnum
        {
            public CompanyViewerVocab(int value, [NotNull] string displayName) : base(value, displayName)
            {
                _VocabOptions = new VocabItem()
                {
                    LegacyValue = "Company Viewer",
                    AccountantValue = "Viewer",
                    FranchiseValue = "Viewer",
                    QBOAValue = "Viewer"
                };
            }

            /// <summary>
            /// Uses the base plural: "Company Viewers" for Legacy and "Viewers" for the others.
            /// </summary>
            protected override VocabItem _VocabOptions { get; set; }
        }
        [Serializable]
        public class LocationViewerVocab : VocabEnum
        {
            public LocationViewerVocab(int value, [NotNull] string displayName) : base(value, displayName)
            {
                _VocabOptions = new VocabItem()
                {
                    LegacyValue = "Location Viewer",
                    AccountantValue = "Entity Viewer",
                    FranchiseValue = "Entity Viewer",
                    QBOAValue = "File Viewer"
                };
            }

            /// <summary>
            /// The base plural gives "Location Viewers", "Entity Viewers" or "File Viewers".
            /// </summary>
            protected override VocabItem _VocabOptions { get; set; }
        }
        [Serializable]
        public class ContributorVocab : VocabEnum
        {
            public ContributorVocab(int value, [NotNull] string displayName) : base(value, displayName)
            {
                _VocabOptions = new VocabItem()
                {
                    LegacyValue = "Contributor",
                    AccountantValue = "Entity Syncer",
                    FranchiseValue = "Entity Syncer",
                    QBOAValue = "File Syncer"
                };
            }

            /// <summary>
            /// The base plural gives "Contributors", "Entity Syncers" or "File Syncers".
            /// </summary>
            protected override VocabItem _VocabOptions { get; set; }
        }
        [Serializable]
        public class NAICSVocab : VocabEnum
        {
            public NAICSVocab(int value, [NotNull] string displayName) : base(value, displayName)
            {
                _VocabOptions = new VocabItem()
                {
                    LegacyValue = "NAICS Number",
                    AccountantValue = "Industry",
                    FranchiseValue = "Industry",
                    QBOAValue = "Industry"
                };
            }
            protected override VocabItem _VocabOptions { get; set; }

            /// <summary>
            /// "Industry" takes "Industries"; the Legacy term adds "s".
            /// </summary>
            public override string GetPluralVocabByDictionaryType(VocabDictionaryType vocabDictionaryType)
            {
                // Goes through GetVocabByDictionaryType, so a type outside the four cases falls
                // back to Legacy and yields "NAICS Numbers", while Accountant, Franchise and QBOA
                // give "Industry" and therefore "Industries".
                string term = GetVocabByDictionaryType(vocabDictionaryType);
                return term == "Industry" ? "Industries" : term + "s";
            }
        }
        [Serializable]
        public class CompanyStaffVocab : VocabEnum
        {
            public CompanyStaffVocab(int value, [NotNull] string displayName) : base(value, displayName)
            {
                _VocabOptions = new VocabItem()
                {
                    LegacyValue = "Company Level Staff",
                    AccountantValue = "Client Level Staff",
                    FranchiseValue = "Company Level Staff",
                    QBOAValue = "File Level Staff"
                };
            }
            protected override VocabItem _VocabOptions { get; set; }
        }


        #endregion

        #region Utilities

        /// <summary>
        /// Gets the value based on the assigned Vocab Dictionary
        /// </summary>
        /// <param name="vocabDictionaryType">The Dictionary Type, default is "Legacy"</param>
        public virtual string GetVocabByDictionaryType(VocabDictionaryType vocabDictionaryType)
        {
            // Each case returns the matching VocabItem property. The default arm sends any value
            // not among the four cases to LegacyValue, the same result as the Legacy case.
            switch (vocabDictionaryType)
            {
                case VocabDictionaryType.Accountant:
                    return _VocabOptions.AccountantValue;
                case VocabDictionaryType.Franchise:
                    return _VocabOptions.FranchiseValue;
                case VocabDictionaryType.Legacy:
                    return _VocabOptions.LegacyValue;
                case VocabDictionaryType.QBOA:
                    return _VocabOptions.QBOAValue;
                default:
                    return _VocabOptions.LegacyValue;
            }
        }
        /// <summary>
        /// The default plural for subclasses without an override: the singular plus "s", so
        /// BusinessManager with Accountant gives "Managers". Because this calls the virtual
        /// singular method, a subclass that overrides only the singular changes this result too.
        /// </summary>
        public virtual string GetPluralVocabByDictionaryType(VocabDictionaryType vocabDictionaryType)
        {
            return GetVocabByDictionaryType(vocabDictionaryType) + "s";
        }
        /// <summary>
        /// Abstract, so each subclass declares its own auto-property. It stays null until the
        /// subclass constructor body assigns it, and both lookup methods dereference it without
        /// checking.
        /// </summary>
        protected abstract VocabItem _VocabOptions { get; set; }

        #endregion
    }
}
