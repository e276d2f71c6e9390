/*
 * One transaction line: the product, its description and label, price, quantity and tax settings.
 * discount is an int while rebate is a float, so the two hold different precision.
 */
using AcoSDK;

namespace Acomba_wrapper
{
    public class TransactionItem : BaseEntity
    {
        public string description { get; set; }

        public double price { get; set; }

        public double quantity { get; set; }

        public Product product { get; set; }

        public string label { get; set; }

        public int discount { get; set; }

        public int productGroupNumber { get; set; }

        public float rebate { get; set; }

        public bool taxable { get; set; }

        public int taxExceptionCp { get; set; }


    }
}
