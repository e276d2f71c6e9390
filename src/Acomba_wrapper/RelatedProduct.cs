/*
 * Pairs a Product with a quantity; Product.relatedProducts holds a list of these.
 */
namespace Acomba_wrapper
{
    public class RelatedProduct : BaseEntity
    {
        public Product product { get; set; }
        public double quantity { get; set; }
    }
}
