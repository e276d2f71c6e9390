/*
 * Transaction subtype that adds no members of its own.
 */
namespace Acomba_wrapper
{
    public class Invoice : Transaction
    {
        #region Constructors
        // Default constructor
        public Invoice()
        {
        }
        #endregion
    }
}
