/*
 * Parses text without throwing: each helper returns the type's default value when parsing fails.
 */
using System;

namespace Galdario.Common
{
    public static class Toolbox
    {
        /*****************************************************************************************
         * GetInteger()
         *****************************************************************************************/
        public static int GetInteger(string text)
        {
            int value;
            // On failure value is 0, so null, "abc" or an overflowing "99999999999" all give the
            // same result as "0".
            int.TryParse(text, out value);
            return value;
        }

        /*****************************************************************************************
         * GetGuid()
         *****************************************************************************************/
        public static Guid GetGuid(string text)
        {
            Guid value;
            // On failure value is Guid.Empty.
            Guid.TryParse(text, out value);
            return value;
        }
    }
}
