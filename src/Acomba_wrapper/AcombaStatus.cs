/*
 * Holds integer status codes, with SUCCESS as 0.
 */
using System.Web;

namespace Acomba_wrapper
{
    public class AcombaStatus
    {
        /// <summary>
        /// These are static readonly, not const, so callers read each value when the program runs
        /// instead of having it copied into their own build.
        /// </summary>
        public static readonly int SUCCESS = 0;
        public static readonly int MAINTENANCE_IN_PROGRESS = 1;
        public static readonly int ENTRY_DESTROYED = 2;
        public static readonly int ENTRY_NOT_RESERVED = 3;
        public static readonly int ENTRY_IN_USE = 4;
        public static readonly int ENTRY_ARCHIVED = 5;
        public static readonly int ENTRY_CREATING = 6;
        public static readonly int NUMBER_ALREADY_USED = 7;
        public static readonly int NUMBER_DOES_NOT_EXIST = 8;
        public static readonly int EMPTY_INDEX = 9;
        public static readonly int NOT_FOUND = 10;
        public static readonly int EXPIRED_SUBSCRIPTION = 311;
    }
}
