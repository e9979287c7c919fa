/*
 * Extension that reports whether a string equals any item of a list, ignoring case under the
 * invariant culture. An empty list gives false, and the check stops at the first match.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    internal static class StringEqualsCaseInsensitivelyMultiple
    {
        public static bool EqualsCaseInsensitivelyMultiple(this string leftHandSide, List<string> rightHandSide)
        {
            foreach (var rightHandSideItem in rightHandSide)
            {
                if (leftHandSide.Equals(rightHandSideItem, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
