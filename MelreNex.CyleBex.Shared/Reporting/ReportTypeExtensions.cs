/*
 * Reads attributes placed on ReportType enum members through reflection. The display name comes
 * from DescriptionAttribute, or from the member name when that attribute is absent. The total flag
 * comes from DisplayTotalAttribute. Both results are cached per value in concurrent dictionaries,
 * while GetReportTypeValue reflects again on every call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MelreNex.CyleBex.Shared.Reporting
{
    /// <summary>
    /// Marks a ReportType member with whether its totals should be shown. A member without this
    /// attribute is treated as false.
    /// </summary>
    public class DisplayTotalAttribute : Attribute
    {
        public readonly bool DisplayTotal;

        public DisplayTotalAttribute(bool display)
        {
            DisplayTotal = display;
        }
    }

    /// <summary>
    /// Gives a ReportType member an integer that is stored separately from the enum's own number.
    /// </summary>
    public class ReportTypeEnumValueAttribute : Attribute
    {
        public readonly int Value;

        public ReportTypeEnumValueAttribute(int value)
        {
            Value = value;
        }
    }

    public static class ReportTypeExtensions
    {
        /// <summary>
        /// Each cache fills lazily, one value at a time. Under contention GetOrAdd may run its
        /// factory more than once, but only one result is kept.
        /// </summary>
        static readonly ConcurrentDictionary<ReportType, string> CachedDescriptions =
            new ConcurrentDictionary<ReportType, string>();

        static readonly ConcurrentDictionary<ReportType, bool> CachedDisplayTotals =
            new ConcurrentDictionary<ReportType, bool>();

        /// <summary>
        /// The field is found by the value's ToString name. A number that is not a defined member,
        /// such as (ReportType)999, gives no field and throws.
        /// </summary>
        static string GetDescriptionFor(ReportType reportType)
        {
            // I Know this looks wasteful
            // But the DescriptionAttribute seems to cache Descriptions
            var descriptionAttributes =
                (DescriptionAttribute[])typeof(ReportType).GetField(reportType.ToString())
                                                          .GetCustomAttributes(typeof(DescriptionAttribute),
                                                                               true);
            if (descriptionAttributes.Length > 0)
            {
                return descriptionAttributes[0].Description;
            }

            return reportType.ToString();
        }

        /// <summary>
        /// The map covers every defined value. If two members ever shared a number, ToDictionary
        /// would throw on the duplicate key.
        /// </summary>
        public static Dictionary<ReportType, string> GetAllDisplayNames()
        {
            return Enum.GetValues(typeof(ReportType))
                .Cast<ReportType>()
                .ToDictionary(rt => rt, rt => rt.GetDisplayName());
        }

        public static string GetDisplayName(this ReportType reportType) =>
            CachedDescriptions.GetOrAdd(reportType, rt => GetDescriptionFor(reportType));

        public static bool ShouldDisplayTotals(this ReportType reportType) =>
            CachedDisplayTotals.GetOrAdd(reportType, rt => GetDisplayTotalFor(reportType));

        static bool GetDisplayTotalFor(ReportType reportType)
        {
            var displayTotalAttributes =
                (DisplayTotalAttribute[])typeof(ReportType).GetField(reportType.ToString())
                                                            .GetCustomAttributes(typeof(DisplayTotalAttribute),
                                                                true);
            // This is false both when the attribute is missing and when it is present with false.
            return displayTotalAttributes.Length > 0
                   && displayTotalAttributes[0].DisplayTotal;
        }

        public static int GetReportTypeValue(this ReportType reportType)
        {
            var valueAttribute =
                (ReportTypeEnumValueAttribute[])typeof(ReportType).GetField(reportType.ToString())
                                                                  .GetCustomAttributes(
                                                                      typeof(ReportTypeEnumValueAttribute), true);
            // A member without ReportTypeEnumValueAttribute has an empty array here, so this
            // throws IndexOutOfRangeException. The result is not cached.
            return valueAttribute[0].Value;
        }
    }
}
