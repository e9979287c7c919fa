/*
 * Swaps a leading prefix for another, ignoring case, unless the string already starts with the
 * replacement.
 */
using System;

namespace QuadaVia.SecondChance.UserDialog
{
  internal class StringBeginningReplacer
  {
    public string ReplaceBeginningCaseInsensitive_IfNotBeginsWithTo(string url, string from, string to)
    {
      var result = url;
      if (url.StartsWith(value: @from, comparisonType: StringComparison.OrdinalIgnoreCase) &&
            !url.StartsWith(value: to, comparisonType: StringComparison.OrdinalIgnoreCase))
      {
        // The new prefix takes the casing of to, not of the input.
        result = to + url.Substring(startIndex: @from.Length);
      }

      return result;
    }
  }
}
