/*
 * Closed enumeration of three PDF item kinds: CustomText (0), MemorizedReport (1) and GrapeReport
 * (2). Each is a singleton of a private nested subclass, and no subclass adds any behaviour.
 */
using System;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;

namespace MelreNex.CyleBex.Shared.PDFAuthoring
{
    public abstract class PDFItemType : Enumeration.Enumeration
    {
        /// <summary>
        /// The constructor is private, so only the nested classes can derive, and no value can be
        /// added from outside this class.
        /// </summary>
        private PDFItemType(int value, [NotNull] string displayName)
            : base(value, displayName)
        {
        }

        /// <summary>
        /// The display name is "CustomItem", which is not the same as the field name CustomText.
        /// </summary>
        public static readonly PDFItemType CustomText = new CustomTextItem(0, "CustomItem");
        public static readonly PDFItemType MemorizedReport = new MemorizedReportItem(1, "MemorizedReport");
        public static readonly PDFItemType GrapeReport = new GrapeReportItem(2, "GrapeReport");

        [Serializable]
        class CustomTextItem : PDFItemType
        {
            internal CustomTextItem(int value, string displayName)
                : base(value, displayName)
            {
            }
        }

        [Serializable]
        class MemorizedReportItem : PDFItemType
        {
            internal MemorizedReportItem(int value, string displayName)
                : base(value, displayName)
            {
            }
        }

        [Serializable]
        class GrapeReportItem : PDFItemType
        {
            internal GrapeReportItem(int value, string displayName)
                : base(value, displayName)
            {
            }
        }
    }
}
