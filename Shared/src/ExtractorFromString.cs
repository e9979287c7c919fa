/*
 * Cuts strings at the first or last occurrence of a delimiter, returning pieces or pairs. Most
 * not-found cases give empty strings, and IniFile.Read relies on GetStringBetween to pull values
 * out of a file.
 */
using System;

namespace Shared
{
    public class ExtractorFromString
    {
        /// <summary>
        /// Takes the text after the first start, up to the next end after it. For ('a=1;b=2', 'b=',
        /// ';') no end follows, so it returns '2' when allowEndToNotExistInText is set and empty
        /// otherwise. A missing start also gives empty, so an empty value and an absent one look
        /// alike.
        /// </summary>
        public string GetStringBetween(string text, string start, string end, bool allowEndToNotExistInText = true)
        {
            string result = string.Empty;
            var indexOfStart = text.IndexOf(start);
            if (indexOfStart >= 0)
            {
                var indexOfEnd = text.IndexOf(end, indexOfStart + start.Length);
                if (indexOfEnd >= 0)
                {
                    result = text.Substring(indexOfStart + start.Length, indexOfEnd - (indexOfStart + start.Length));
                }
                else
                {
                    if (indexOfEnd == -1 && allowEndToNotExistInText)
                    {
                        result = text.Substring(indexOfStart + start.Length);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// ('k=v=w', '=') gives 'v=w'; text with no separator gives empty.
        /// </summary>
        public string GetStringAfter(string text, string separator)
        {
            string result = string.Empty;
            var indexOfStart = text.IndexOf(separator);
            if (indexOfStart >= 0)
            {
                result = text.Substring(indexOfStart + separator.Length);
            }
            return result;
        }

        /// <summary>
        /// The separator will be the first character of the "Rest".
        /// </summary>
        public Tuple<string, string> SplitFirst_RestBeginsWithSeparator(string text, string separator, bool allowSeparatorToNotExistInText = false)
        {
            // ('key:val', ':') gives ('key', ':val'). When the separator is absent, the pair is
            // (text, empty) if allowed, else two empty strings.
            var indexOfStart = text.IndexOf(separator);
            if (indexOfStart >= 0)
            {
                var extracted = text.Substring(0, indexOfStart);
                var rest = text.Substring(indexOfStart);
                return new Tuple<string, string>(extracted, rest);
            }
            if (allowSeparatorToNotExistInText)
            {
                return new Tuple<string, string>(text, string.Empty);
            }

            return new Tuple<string, string>(string.Empty, string.Empty);
        }

        /// <summary>
        /// ('a=b=c', '=') gives ('a', 'b=c'); an absent separator gives two empty strings.
        /// </summary>
        public Tuple<string, string> SplitFirst_RestStartsAfterSeparator(string text, string separator)
        {
            var indexOfStart = text.IndexOf(separator);
            if (indexOfStart >= 0)
            {
                var extracted = text.Substring(0, indexOfStart);
                var rest = text.Substring(indexOfStart + separator.Length);
                return new Tuple<string, string>(extracted, rest);
            }
            return new Tuple<string, string>(string.Empty, string.Empty);
        }

        public Tuple<string, string> SplitRest_LastStartsAfterSeparator(string text, string separator)
        {
            // Splits at the last occurrence: ('a=b=c', '=') gives ('a=b', 'c').
            var indexOfStart = text.LastIndexOf(separator);
            if (indexOfStart >= 0)
            {
                var extracted = text.Substring(0, indexOfStart);
                var rest = text.Substring(indexOfStart + separator.Length);
                return new Tuple<string, string>(extracted, rest);
            }
            return new Tuple<string, string>(string.Empty, string.Empty);
        }

        public string GetBeginning_Nothrow(string text, int countOfChars)
        {
            // Null text gives null, and a count beyond the length returns the whole text.
            return text?.Substring(0, countOfChars < text.Length ? countOfChars : text.Length);
        }

        public string GetEnd_Nothrow(string text, int countOfChars)
        {
            // ('hello', 3) gives 'llo'. A count beyond the length returns the whole text, and null
            // gives null.
            if (text != null && countOfChars > text.Length)
            {
                return text;
            }
            return text?.Substring(text.Length - countOfChars, countOfChars);
        }
    }
}
