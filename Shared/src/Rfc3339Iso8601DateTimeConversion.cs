/*
 * Converts UTC DateTime values to and from text of the form yyyy-MM-ddTHH:mm:ssZ, in whole seconds
 * with invariant culture, so the text does not depend on the machine's regional settings.
 */
using System;
using System.Globalization;

namespace Shared
{
    public class Rfc3339Iso8601DateTimeConversion
    {
        public const string Format = "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'";  // Universal Sortable Date/Time Pattern 	%yyyy'-'%MM'-'%dd'T'%HH':'%mm':'%ss'Z'

        public string ToString(DateTime utcDateTime)
        {
            // Both Local and Unspecified kinds are rejected, since the trailing Z claims UTC.
            if (utcDateTime.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("Given value should be UTC.", nameof(utcDateTime));
            }

            return utcDateTime.ToString(Format, DateTimeFormatInfo.InvariantInfo);
        }

        public bool TryParse(string value, out DateTime resultAsUtcDateTime)
        {
            bool succeeded = false;
            resultAsUtcDateTime = DateTime.MinValue;

            // Only the exact format parses, so fractional seconds or a numeric offset fail. On
            // failure the out value stays DateTime.MinValue.
            if (!string.IsNullOrWhiteSpace(value) &&
                DateTime.TryParseExact(value, Format, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AdjustToUniversal, out DateTime convertedValue))
            {
                // The quoted Z is only a literal and carries no zone, so the kind is set to UTC
                // here.
                resultAsUtcDateTime = DateTime.SpecifyKind(convertedValue, DateTimeKind.Utc);
                succeeded = true;
            }

            return succeeded;
        }
    }
}
