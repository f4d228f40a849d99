/*
 * Builds a text report of an exception and its InnerException chain. The full report writes the
 * top exception, then walks the chain from its first inner exception, putting a dashed separator
 * before each one. SqlException entries show message, stack trace, procedure with line number,
 * server and source. Other exceptions use ToString.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using MelreNex.CyleBex.Shared.SharedExtensions;

namespace MelreNex.CyleBex.Shared.Logging
{
    public static class ExceptionInformation
    {
        /// <summary>
        /// returns the type of exception, the exception message, and an iterative list of
        /// inner exceptions
        /// </summary>
        /// <param name="ex">The exception</param>
        /// <returns></returns>
        public static string GetFullExceptionInformation(System.Exception ex)
        {
            // A null argument returns a fixed message instead of throwing.
            if (ex == null)
                return "no exception passed to GetExceptionInformation";

            var sb = new StringBuilder();
            sb.Append("Exception: ");
            // Append rather than AppendLine, because the single-exception text already ends with a
            // newline.
            sb.Append(GetSingleExceptionInformation(ex));

            // Starts at the inner exception so the top exception is not written twice.
            foreach (var e in GetInnerExceptions(ex.InnerException))
            {
                sb.AppendLine("-------------------------------------------");
                sb.Append("Inner Exception: ");
                sb.AppendLine(GetSingleExceptionInformation(e));
            }

            return sb.ToString();
        }

        /// <summary>
        /// The argument must be non-null, since a null falls to the else branch and ex.ToString()
        /// throws.
        /// </summary>
        public static string GetSingleExceptionInformation(System.Exception ex)
        {
            var exString = new StringBuilder();
            if (ex is SqlException)
            {
                var sqlEx = (SqlException)ex;
                exString.AppendFormat("{0}: ", ex.GetType());
                exString.AppendLine(ex.Message);
                exString.AppendLine(ex.StackTrace);
                exString.AppendFormatLine("Stored Proc: {0}:{1}", sqlEx.Procedure, sqlEx.LineNumber);
                exString.AppendLine("Server: " + sqlEx.Server);
                exString.AppendLine("Source: " + sqlEx.Source);
            }
            else
            {
                exString.AppendLine(ex.ToString());
            }
            return exString.ToString();
        }

        /// <summary>
        /// A lazy iterator that yields the given exception first and then each InnerException until
        /// null. A null argument yields nothing.
        /// </summary>
        public static IEnumerable<System.Exception> GetInnerExceptions(System.Exception ex)
        {
            var innerEx = ex;
            while (innerEx != null)
            {
                yield return innerEx;
                innerEx = innerEx.InnerException;
            }
        }
    }
}
