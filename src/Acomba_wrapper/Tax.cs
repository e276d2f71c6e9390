/*
 * Holds one tax's value, name, count, taxable flag, fixed amount and number, with no logic.
 */
using AcoSDK;

namespace Acomba_wrapper
{
    public class Tax : BaseEntity
    {
        public double value { get; set; }
        public string name { get; set; }
        public int numberOfTax { get; set; }
        public bool taxable { get; set; }
        public double fixedAmount { get; set; }
        public string taxNumber { get; set; }
    }
}
