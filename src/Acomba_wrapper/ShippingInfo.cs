/*
 * Shipping address fields kept as unchecked strings; a Transaction refers to one through
 * shippingInfo.
 */
namespace Acomba_wrapper
{
    public class ShippingInfo : BaseEntity
    {
        public string address { get; set; }
        public string careOf { get; set; }
        public string postalCode { get; set; }
        public string phoneMain { get; set; }
        public string fax { get; set; }
        public string name { get; set; }
        public string city { get; set; }
    }
}
