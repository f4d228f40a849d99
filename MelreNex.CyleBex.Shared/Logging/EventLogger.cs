/*
 * Writes diagnostic text to the Windows Application event log under the fixed source "Mona Lisa",
 * and writes it to a file if the event log write fails. Every overload ends in the StringBuilder
 * overload. The string overload wraps its text, and the exception overloads first build an
 * optional custom line followed by the full exception information. That overload clamps the event
 * id, puts the current thread's name at the front, trims the result to a UTF-8 byte budget and
 * creates the source if it is missing before writing. Any exception along that path sends the
 * error and the untrimmed message to a new GUID-named .log file instead.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MelreNex.CyleBex.Shared.Utility.Diagnostics;

namespace MelreNex.CyleBex.Shared.Logging
{
    public static class EventLogger
    {
        public static void Log(string message, EventLogEntryType eventLogEntryType = EventLogEntryType.Error, int eventId = 0) => Log(new StringBuilder(message), eventLogEntryType, eventId);

        /// <summary>
        /// Returns null, empty or already-short text as it is. Otherwise it walks whole text
        /// elements, so a surrogate pair or combining sequence is never split, and sums their UTF-8
        /// sizes. Each element is kept while the running total stays within maxLength, and once the
        /// total passes the limit nothing more is kept. Example with maxLength 4: in "abcé", a, b
        /// and c reach 3 bytes and the 2-byte é would make 5, so the result is "abc".
        /// </summary>
        static string LimitByteLength(string message, int maxLength)
        {
            if (string.IsNullOrEmpty(message) || System.Text.Encoding.UTF8.GetByteCount(message) <= maxLength)
            {
                return message;
            }

            TextElementEnumerator enumerator = StringInfo.GetTextElementEnumerator(message);
            var builder = new System.Text.StringBuilder();
            int length = 0;
            while (enumerator.MoveNext())
            {
                length += System.Text.Encoding.UTF8.GetByteCount(enumerator.GetTextElement());
                if (length <= maxLength)
                {
                    builder.Append(enumerator.GetTextElement());
                }
            }

            return builder.ToString();
        }

        public static void Log(StringBuilder message, EventLogEntryType eventLogEntryType = EventLogEntryType.Error, int eventId = 0)
        {
            // Event IDs cannot be outside of this range.
            if (eventId < 0 || eventId > 65535)
            {
                // An out-of-range id is replaced with 0 instead of being passed on.
                eventId = 0;
            }

            // This inserts into the caller's own builder, so logging the same builder twice adds
            // two thread lines. A thread with no name gives an empty name after "Thread: ".
            message.Insert(0, $"Thread: {Thread.CurrentThread.Name}{Environment.NewLine}");
            // The thread line counts toward the 31740-byte budget.
            string truncatedMessage = LimitByteLength(message.ToString(), 31740);
            try
            {
                // An exception from the source check, from source creation or from the write
                // itself goes to the catch below.
                if (!EventLog.SourceExists("Mona Lisa"))
                {
                    EventLog.CreateEventSource(source: "Mona Lisa", logName: "Application");
                }

                EventLog.WriteEntry("Mona Lisa", truncatedMessage, eventLogEntryType, eventId);
            }
            catch (Exception ex)
            {
                // Nothing catches exceptions raised in this fallback, so a failure to create the
                // folder or the file reaches the caller.
                string path = Path.Combine(RootPath.Get(), "Exception");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // A new GUID for each failure gives every failure its own file, so earlier files
                // are never overwritten.
                using (FileStream writer = File.Create(Path.Combine(path, Guid.NewGuid() + ".log")))
                using (var streamWriter = new StreamWriter(writer))
                {
                    streamWriter.WriteLine("Error writing to event log: {0}", ex);
                    streamWriter.WriteLine(message);
                }
            }
        }

        public static void Log(string customMessage, Exception ex, int eventId)
        {
            Log(customMessage, ex, EventLogEntryType.Error, eventId);
        }

        /// <summary>
        /// A null or empty customMessage adds no leading line, and the text then starts with the
        /// exception information.
        /// </summary>
        public static void Log(string customMessage, Exception ex, EventLogEntryType eventLogEntryType = EventLogEntryType.Error, int eventId = 0)
        {
            var originalBuilder = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(customMessage))
            {
                originalBuilder.AppendLine(customMessage);
            }

            originalBuilder.Append(ExceptionInformation.GetFullExceptionInformation(ex));
            Log(originalBuilder, eventLogEntryType, eventId);
        }

        public static void Log(Exception ex)
        {
            Log(customMessage: null, ex: ex, eventLogEntryType: EventLogEntryType.Error, eventId: 0);
        }

        /// <summary>
        /// Removes every run of characters other than ASCII letters, digits, underscore and dot.
        /// For example, "My App-1.0!" becomes "MyApp1.0". A null str throws.
        /// </summary>
        public static string RemoveSpecialCharactersForEventLog(string str)
        {
            return Regex.Replace(str, "[^a-zA-Z0-9_.]+", "", RegexOptions.Compiled);
        }
    }
}
