/*
 * Reports QuickBooks classes or reports that a sync could not find. Each
 * MissingQuickBooksClassException carries one ClassRequestId, and
 * MissingQuickBooksClassListException gathers several so that one throw covers them all. The
 * list's ToString swaps the usual exception text for a summary of distinct ids, while
 * GetCombinedErrorString joins the individual messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DormeRa.SyncService.Shared.Quickbooks.CustomExceptions
{
    public class MissingQuickBooksClassException : Exception
    {
        public string ClassRequestId { get; set; }

        public MissingQuickBooksClassException(string classRequestId, string message) : base(message)
        {
            ClassRequestId = classRequestId;
        }
    }

    public class MissingQuickBooksClassListException : Exception
    {
        /// <summary>
        /// No constructor sets QueryTypeName, so callers assign it.
        /// </summary>
        public string QueryTypeName { get; set; }
        public List<MissingQuickBooksClassException> MissingClassExceptions { get; set; }

        public MissingQuickBooksClassListException(string message) : base(message)
        {
            MissingClassExceptions = new List<MissingQuickBooksClassException>();
        }

        public MissingQuickBooksClassListException(MissingQuickBooksClassException missingClassException, string message) : base(message)
        {
            MissingClassExceptions = new List<MissingQuickBooksClassException>() { missingClassException };
        }

        public MissingQuickBooksClassListException(List<MissingQuickBooksClassException> missingClassExceptions, string message) : base(message)
        {
            MissingClassExceptions = missingClassExceptions;
        }

        public override string ToString()
        {
            // When the list has entries, the override returns only the summary, leaving out the
            // type name and stack trace from base.ToString.
            if (MissingClassExceptions.Any())
            {
                return GetErrorString();
            }

            return base.ToString();
        }

        private string GetErrorString()
        {
            // Distinct drops repeated ids, so ids A, B, A give the summary list "A, B".
            var missingClassRequestIds = MissingClassExceptions.Select(x => x.ClassRequestId).Distinct().ToList();
            var commaDelimitedMissingClasses = string.Join(", ", missingClassRequestIds);
            var errorSummary = $"The following classes/reports could not be found in QuickBooks and their data was not synced: {commaDelimitedMissingClasses}";

            return errorSummary;
        }

        public string GetCombinedErrorString()
        {
            if (this.MissingClassExceptions.Any())
            {
                string msg = string.Empty;
                // Each message is followed by a newline and duplicates are kept, so messages X and
                // Y give "X\nY\n".
                this.MissingClassExceptions.ForEach(x => msg += x.Message + "\n");
                return msg;
            }

            return string.Empty;
        }
    }
}
