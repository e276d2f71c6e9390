/*
 * Exception with no message or data of its own; only its type identifies it.
 */
using System;

namespace Acomba_wrapper.exceptions
{
    public class AcombaExpiredSubscriptionException : Exception
    {
        public AcombaExpiredSubscriptionException()
        {
        }
    }
}
