/*
 * Common fields shared by Invoice and Order: customer, line items, date, description, reference,
 * shipping, task, number, tax group, salesman and transport fee. Lists and references stay null
 * until assigned, and an unset dateTransaction holds DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Acomba_wrapper
{
    public class Transaction : BaseEntity
    {
        public Customer customer { get; set; }
        public List<TransactionItem> listItems { get; set; }
        public DateTime dateTransaction { get; set; }
        public String descriptionTransaction { get; set; }
        public String referenceNumber { get; set; }
        public ShippingInfo shippingInfo { get; set; }
        public String taskNumber { get; set; }
        public String number { get; set; }
        public int taxGroupCP { get; set; }
        public int salesmanNumber { get; set; }
        public double transportFee { get; set; }

    }
}
