/*
 * Lists placeholder tokens for PDF output, where each display name is the token and Replace
 * supplies its substitute text from DynamicInfo. The one token is the percent-encoded form of
 * %%PageNumber%%.
 */
using JetBrains.Annotations;

namespace MelreNex.CyleBex.Shared.Enumeration
{
    [System.Serializable]
    public abstract class PDFDynamicLookUpEnum : Enumeration
    {
        private PDFDynamicLookUpEnum(int value, [NotNull] string displayName) : base(value, displayName)
        {
        }

        /// <summary>
        /// A single shared instance, so setting its DynamicInfo affects every caller that reads
        /// Replace afterwards.
        /// </summary>
        [UsedImplicitly]
        public static readonly PDFDynamicLookUpEnum PageNumber = new PageNumberLookup();

        private class PageNumberLookup : PDFDynamicLookUpEnum
        {
            internal PageNumberLookup() : base(1, "%25%25PageNumber%25%25")
            {
            }

            /// <summary>
            /// Throws NullReferenceException if DynamicInfo has not been set before Replace is
            /// read.
            /// </summary>
            public override string Replace => DynamicInfo.PageNumber;
        }

        public DynamicReportInfo DynamicInfo { get; set; }

        public abstract string Replace { get; }

        /// <summary>
        /// Always false, so guessing from input never selects a lookup.
        /// </summary>
        protected override bool MatchesGuessFrom(object anything)
        {
            return false;
        }
    }

    public class DynamicReportInfo
    {
        public string PageNumber { get; set; }

        public DynamicReportInfo()
        {
        }
    }
}
