/*
 * Transaction subtype that adds no members of its own.
 */
namespace Acomba_wrapper
{
    public class Order : Transaction
    {
        #region Constructors

        // Default constructor
        public Order()
        {
        }

        #endregion
    }
}
