/*
 * Replaces text between two delimiters, or from an index onward, returning a new string and
 * keeping the delimiters.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class StringReplacer
    {
        /// <summary>
        /// Mirrors ExtractorFromString.GetStringBetween but replaces instead of extracting:
        /// ('x=1;y=2', 'x=', ';', '9') gives 'x=9;y=2'. With no later end, the rest of the text is
        /// replaced if allowed. With no start, the text comes back unchanged.
        /// </summary>
        public string ReplaceStringBetween(string text, string start, string end, string to, bool allowEndToNotExistInText = true) {
            var result = text;
            var indexOfStart = text.IndexOf(start);
            if (indexOfStart >= 0)
            {
                var indexOfEnd = text.IndexOf(end, indexOfStart + start.Length);
                if (indexOfEnd >= 0)
                {
                    result = ReplaceAt(text,
                        indexOfStart + start.Length,
                        indexOfEnd - (indexOfStart + start.Length),
                        to);
                }
                else {
                    if (indexOfEnd == -1 && allowEndToNotExistInText) {
                        result = ReplaceAt(text,
                            indexOfStart + start.Length,
                            to);
                    }
                }
            }
            return result;
        }

        public string ReplaceAt(string text, int index, int length, string to) {
            // The removal is clamped at the end of the text, so an overlong length replaces up to
            // the end.
            return text.Remove(index, Math.Min(length, text.Length - index))
                    .Insert(index, to);
        }

        public string ReplaceAt(string text, int index, string to)
        {
            // Drops everything from index onward and appends the new text.
            return text
                    .Remove(index)
                    .Insert(index, to);
        }
    }


}
