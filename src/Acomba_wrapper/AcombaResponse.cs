/*
 * Carries the outcome of a call: an error, a fatal flag, warnings and extra key/value info.
 */
using System.Collections.Generic;
using System.Web;

namespace Acomba_wrapper
{
    public class AcombaResponse
    {
        public string exception { get; set; }
        public bool fatalError { get; set; }
        public CustomError error { get; set; }
        public List<Entry> extrasInfos { get; set; }
        public List<CustomError> warnings { get; set; }

        /// <summary>
        /// Lists start empty so callers can Add without null checks, while error and exception stay
        /// null until set.
        /// </summary>
        public AcombaResponse()
        {
            warnings = new List<CustomError>();
            extrasInfos = new List<Entry>();
        }

    }
}
