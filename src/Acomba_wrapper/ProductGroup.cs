/*
 * Holds a product group's number, label and taxExceptionCP, with no logic.
 */
using AcoSDK;
using System;

namespace Acomba_wrapper
{
    public class ProductGroup : BaseEntity
    {
        public int number { get; set; }

        public String label { get; set; }

        public int taxExceptionCP { get; set; }

    }
}
