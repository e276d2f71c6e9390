/*
 * Holds a customer's details as plain properties with no logic, on top of BaseEntity's cp and
 * unique. It gets its JSON ToString from BaseEntity. Four phone slots each come as a number, a
 * description and an extension.
 */
using System;

namespace Acomba_wrapper
{
    public class Customer : BaseEntity
    {
        public String label { get; set; }
        public String number { get; set; }
        public String contact { get; set; }
        public String address { get; set; }
        public String city { get; set; }
        public String postalCode { get; set; }
        public String province { get; set; }
        public String isoCountry { get; set; }
        public String phoneMain { get; set; }
        public String fax { get; set; }
        public String phoneUser1 { get; set; }
        public String phoneUser2 { get; set; }

        /// <summary>
        /// Each Desc matches the phone field of the same prefix above.
        /// </summary>
        public String phoneMainDesc { get; set; }
        public String faxDesc { get; set; }
        public String phoneUser1Desc { get; set; }
        public String phoneUser2Desc { get; set; }

        /// <summary>
        /// Extensions follow the same four-way pairing: main, fax, user 1, user 2.
        /// </summary>
        public String phoneMainExt { get; set; }
        public String faxExt { get; set; }
        public String phoneUser1Ext { get; set; }
        public String phoneUser2Ext { get; set; }

        public String email { get; set; }
        public String index { get; set; }
        public int language { get; set; }
        public int taxCp { get; set; }
        public Property territory { get; set; }
        public Property project { get; set; }
        public Property paymentTerm { get; set; }
        public Property salesman { get; set; }
        public String comment { get; set; }
        /// <summary>
        /// Single, so the rebate keeps single-precision float accuracy.
        /// </summary>
        public Single rebate { get; set; }
        public Boolean showComment { get; set; }
        /// <summary>
        /// This must not lead back to the same object, since Json.NET treats reference loops as
        /// errors by default and ToString would then fail.
        /// </summary>
        public Customer invoicedTo { get; set; }
    }

}
