/*
 * Extension helpers, mostly on string: line-ending format appends, null-aware ordinal comparisons,
 * spacing before capital letters, identifier cleanup, sequential substring positions and
 * replacement at an index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MelreNex.CyleBex.Shared.SharedExtensions;

public static class StringBuilderExtensions
{
    /// <summary>
    /// Returns the same builder so calls can be chained. A bad format string throws FormatException
    /// before the newline is added.
    /// </summary>
    public static StringBuilder AppendFormatLine(this StringBuilder stringBuilder, string format, params object[] args)
    {
        stringBuilder.AppendFormat(format, args);
        stringBuilder.AppendLine();

        return stringBuilder;
    }

    /// <summary>
    ///     Does case-sensitive comparison
    /// </summary>
    public static bool NotEq(this string value, string other) => !value.Eq(other);

    /// <summary>
    ///     Does case-sensitive comparison
    /// </summary>
    public static bool Eq(this string value, string other) => value == null
                                                                  ? other == null
                                                                  : value.Equals(other, StringComparison.Ordinal);

    /// <summary>
    /// Null equals only null. Otherwise the comparison is ordinal and ignores case.
    /// </summary>
    public static bool EqCaseIns(this string value, string other) => value == null
                                                                         ? other == null
                                                                         : value.Equals(other,
                                                                             StringComparison.OrdinalIgnoreCase);

    //https://stackoverflow.com/questions/272633/add-spaces-before-capital-letters
    public static string PrependSpacesBeforeUppercase(this string text)
    {
        // Null, empty and whitespace-only text all give "", not the input.
        if (string.IsNullOrWhiteSpace(text))
        {
            return "";
        }

        StringBuilder newText = new StringBuilder(text.Length * 2);
        newText.Append(text[0]);
        for (int i = 1; i < text.Length; i++)
        {
            // A space goes before each uppercase letter that does not already follow a space, and
            // the first character never gets one. For example, "HelloWorld" becomes "Hello World"
            // and "ABC" becomes "A B C".
            if (char.IsUpper(text[i]) && text[i - 1] != ' ')
            {
                newText.Append(' ');
            }

            newText.Append(text[i]);
        }

        return newText.ToString();
    }

    /// <summary>
    /// \W removes everything outside letters, digits and underscore, including Unicode letters'
    /// complement. Example: "2nd value!" becomes "_2ndvalue". A null input throws.
    /// </summary>
    public static string GetValidVariableName(this string inputString)
    {
        // remove weird characters
        string variableName = Regex.Replace(inputString, @"\W+", string.Empty);

        // prepend with _ - just in case the name starts with a number. 
        return "_" + variableName;
    }

    /// <summary>
    /// Returns the position of each key in order, searching only after the previous match, so
    /// repeated keys map to successive occurrences. A key that is not found gives -1 and moves
    /// the search on by nothing.
    /// </summary>
    public static IList<int> DistinctIndexOf(this string value, IEnumerable<string> indexKeys)
    {
        Queue<int> positions = new Queue<int>();
        string sentencePart = value.Clone().ToString();
        int takenLength = 0;
        foreach (string key in indexKeys)
        {
            // An empty key is found at index 0, so it records the current offset and consumes
            // nothing. A null key throws.
            int index = sentencePart.IndexOf(key, StringComparison.Ordinal);
            if (index < 0)
            {
                positions.Enqueue(-1);
                continue;
            }
            // Example: for "a b a" with keys "a", "a" and "z", the first "a" gives 0 and leaves "
            // b a" with offset 1. The second gives 1+3=4, and "z" gives -1, so the result is [0,
            // 4, -1].
            positions.Enqueue(takenLength + index);
            sentencePart = sentencePart.Remove(0, index + key.Length);
            takenLength = takenLength + index + key.Length;
        }

        return positions.ToList();
    }

    /// <summary>
    /// Removes length characters at position, then inserts newValue there. Example: ("abcdef", 1,
    /// 3, "Z") gives "aZef". A position or length outside the string throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string ReplaceAt(this string original, int position, int length, string newValue)
    {
        StringBuilder strBld = new StringBuilder(original);
        strBld.Remove(position, length);
        strBld.Insert(position, newValue);
        return strBld.ToString();
    }
}
