/*
 * A labelled list of Tax entries; the taxes list stays null until assigned.
 */
using AcoSDK;
using System;
using System.Collections.Generic;

namespace Acomba_wrapper
{
    public class TaxConfig : BaseEntity
    {
        public List<Tax> taxes { get; set; }

        public String label { get; set; }

    }
}
