/*
 * Removes characters that XML cannot contain; null input returns null and empty input returns
 * empty.
 */
using System;
using System.Text.RegularExpressions;

namespace Acomba_wrapper
{
    public class Utils
    {

        public static string CleanInvalidXmlChars(string text)
        {
            if (text == null)
            {
                return null;
            }

            if (String.IsNullOrEmpty(text))
            {
                return "";
            }

            return _invalidXMLChars.Replace(text, "");
        }

        /// <summary>
        /// Matches a low surrogate with no high surrogate before it, a high surrogate with no low
        /// surrogate after it, controls other than tab, LF and CR, 0x7F through 0x9F, U+FEFF,
        /// U+FFFE and U+FFFF.
        /// </summary>
        private static Regex _invalidXMLChars = new Regex(
@"(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|[\x00-\x08\x0B\x0C\x0E-\x1F\x7F-\x9F\uFEFF\uFFFE\uFFFF]",
      RegexOptions.Compiled);

    }
}
