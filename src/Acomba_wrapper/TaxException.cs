/*
 * Reuses TaxConfig's label and tax list without adding anything.
 */
using AcoSDK;

namespace Acomba_wrapper
{
    public class TaxException : TaxConfig
    {

    }
}
