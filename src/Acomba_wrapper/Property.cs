/*
 * A number-and-description pair. The number is always stored as a string, so both numeric and text
 * input give the same shape.
 */
using System;

namespace Acomba_wrapper
{
    public class Property
    {
        public string number { get; set; }
        public string description { get; set; }

        #region Constructors

        // Default constructor
        public Property()
        {
        }

        public Property(long number, string description)
        {
            // A long such as 42 becomes "42", which matches what the string constructor would
            // store.
            this.number = Convert.ToString(number);
            this.description = description;
        }

        public Property(string number, string description)
        {
            this.number = number;
            this.description = description;
        }

        #endregion
    }
}
