/*
 * Holds one string key/value pair.
 */
using System;

namespace Acomba_wrapper
{
    public class Entry
    {
        public string key { get; set; }
        public string value { get; set; }

        /// <summary>
        /// The two-argument constructor removes the implicit parameterless one, so it is declared
        /// here.
        /// </summary>
        public Entry() {}

        public Entry(String key, String value)
        {
            this.key = key;
            this.value = value;
        }
    }
}
