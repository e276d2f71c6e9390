// Stand-in for the accounting engine's SDK (see README): the transaction cards (orders and
// invoices) and the deposits on orders. TransactionClass, Transaction027Class, InvoicingClass,
// InvoiceARClass and InvoicingLineClass are views of the same cards; a card holds 100 lines.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace AcoSDK
{
    /// <summary>
    /// Key 1 is the invoice type and number, key 12 the order an invoice comes from.
    /// </summary>
    public class TransactionClass : CardFile, ITransaction
    {
        public TransactionClass() : base("Transaction", 1, "InInvoiceType", "InInvoiceNumber", 12, "InOrderCP") { }

        /// <summary>
        /// Puts the next free number of the key's invoice type into the key.
        /// </summary>
        public override int ReserveCardNumber()
        {
            if (Cards == null)
                return Status.NoCompany;
            PKey_InInvoiceNumber = NextNumber(PKey_InInvoiceType);
            return Status.Success;
        }

        /// <summary>
        /// A transaction without a number gets the next free one of its type.
        /// </summary>
        public override int AddCard()
        {
            if (Cards != null && string.IsNullOrEmpty(InInvoiceNumber))
                InInvoiceNumber = NextNumber((int)InInvoiceType);
            return base.AddCard();
        }

        private string NextNumber(int invoiceType)
        {
            return (Cards.Where(card => Value<int>(card["InInvoiceType"]) == invoiceType)
                .Select(card => { int number; return int.TryParse(Value<string>(card["InInvoiceNumber"]), out number) ? number : 0; })
                .DefaultIfEmpty(0).Max() + 1).ToString();
        }

        /// <summary>
        /// The customer number follows the customer card, and the total is the sum of the article
        /// lines (invoiced quantity on an invoice, ordered quantity on an order) and of the shipping
        /// and tax lines.
        /// </summary>
        protected override void OnWrite(JObject card)
        {
            JObject customer = Company.Card("Customer", InCustomerSupplierCP);
            card["InCustomerSupplierNumber"] = customer == null ? JValue.CreateNull() : customer["CuNumber"];
            double total = 0;
            for (int i = 1; i <= 100; i++)
            {
                InvoicingLineType type = get_ILType(i);
                if (type == InvoicingLineType.IL_Shipping || type == InvoicingLineType.IL_Tax)
                    total += get_ILTotalAmount(i);
                else if (type != InvoicingLineType.IL_Posting)
                    total += get_ILSellingPrice(i) * (InInvoiceType == InvoicingType.ITp_Order ? get_ILOrderedQty(i) : get_ILInvoicedQty(i));
            }
            InTransactionTotal = Math.Round(total, 2);
        }

        public int ModifyOrder(int CardPos, bool FreeIt)
        {
            return Write(CardPos);
        }

        /// <summary>
        /// Stores the buffer as a new invoice of the order.
        /// </summary>
        public int OrderToInvoice(int OrderCP)
        {
            if (Card(OrderCP) == null)
                return Cards == null ? Status.NoCompany : Status.NotFound;
            InInvoiceType = InvoicingType.ITp_Min;
            InInvoiceNumber = null;
            InOrderCP = OrderCP;
            int error = AddCard();
            if (error == Status.Success)
                Var_InvoiceCP = CardPos;
            return error;
        }

        public int InCurrentDay { get => Get<int>(); set => Set(value); }
        public int InTransactionActive { get => Get<int>(); set => Set(value); }
        public InvoicingType InInvoiceType { get => Get<InvoicingType>(); set => Set(value); }
        public TransARType InTransactionType { get => Get<TransARType>(); set => Set(value); }
        public int InReceivableOffset { get => Get<int>(); set => Set(value); }
        public int InCustomerSupplierCP { get => Get<int>(); set => Set(value); }
        public int InInvoicedToCP { get => Get<int>(); set => Set(value); }
        public int InSalesRepCP { get => Get<int>(); set => Set(value); }
        public int InTaxGroupCP { get => Get<int>(); set => Set(value); }
        public int InShippingCP { get => Get<int>(); set => Set(value); }
        public int InTerritoryCP { get => Get<int>(); set => Set(value); }
        public int InOrderCP { get => Get<int>(); set => Set(value); }
        public int InDepositIsPresent { get => Get<int>(); set => Set(value); }
        public DateTime InDate { get => Get<DateTime>(); set => Set(value); }
        public string InInvoiceNumber { get => Get<string>(); set => Set(value); }
        public string InAssociatedOrder { get => Get<string>(); set => Set(value); }
        public double InTransactionTotal { get => Get<double>(); set => Set(value); }
        public string InDescription { get => Get<string>(); set => Set(value); }
        public string InReference { get => Get<string>(); set => Set(value); }
        public string InName { get => Get<string>(); set => Set(value); }
        public string InCareOf { get => Get<string>(); set => Set(value); }
        public string InAddress { get => Get<string>(); set => Set(value); }
        public string InCity { get => Get<string>(); set => Set(value); }
        public string InPostalCode { get => Get<string>(); set => Set(value); }
        public string this[PhoneType Index] { get => GetAt<string>("InPhoneNumber", (int)Index); set => SetAt("InPhoneNumber", value, (int)Index); }
        public string InShipName { get => Get<string>(); set => Set(value); }
        public string InShipCareOf { get => Get<string>(); set => Set(value); }
        public string InShipAddress { get => Get<string>(); set => Set(value); }
        public string InShipCity { get => Get<string>(); set => Set(value); }
        public string InShipPostalCode { get => Get<string>(); set => Set(value); }
        public int InProjectCP { get => Get<int>(); set => Set(value); }
        public string InTermDescription { get => Get<string>(); set => Set(value); }
        public int TANumLines { get => Get<int>(); set => Set(value); }
        public int TANumPositions { get => Get<int>(); set => Set(value); }
        public string InInvoicedToNumber { get => Get<string>(); set => Set(value); }
        public int InShippingNumber { get => Get<int>(); set => Set(value); }
        public int InTerritoryNumber { get => Get<int>(); set => Set(value); }
        public string InProjectNumber { get => Get<string>(); set => Set(value); }
        public int PKey_InInvoiceType { get => GetKey<int>(); set => SetKey(value); }
        public int PKey_InReceivable { get => GetKey<int>(); set => SetKey(value); }
        public string PKey_InInvoiceNumber { get => GetKey<string>(); set => SetKey(value); }
        public int Var_InvoiceCP { get; private set; }

        public string get_InShipPhoneNumber(PhoneType Index) => GetAt<string>("InShipPhoneNumber", (int)Index);
        public void set_InShipPhoneNumber(PhoneType Index, string Value) => SetAt("InShipPhoneNumber", Value, (int)Index);
        public int get_LPOldPosition(int IndexLine) => GetAt<int>("LPOldPosition", IndexLine);
        public void set_LPOldPosition(int IndexLine, int Value) => SetAt("LPOldPosition", Value, IndexLine);
        public int get_LPNewPosition(int IndexLine) => GetAt<int>("LPNewPosition", IndexLine);
        public void set_LPNewPosition(int IndexLine, int Value) => SetAt("LPNewPosition", Value, IndexLine);
        public int get_LPKeepBO(int IndexLine) => GetAt<int>("LPKeepBO", IndexLine);
        public void set_LPKeepBO(int IndexLine, int Value) => SetAt("LPKeepBO", Value, IndexLine);
        public int get_ILStatus(int IndexLine) => GetAt<int>("ILStatus", IndexLine);
        public void set_ILStatus(int IndexLine, int Value) => SetAt("ILStatus", Value, IndexLine);
        public int get_ILCharterCP(int IndexLine) => GetAt<int>("ILCharterCP", IndexLine);
        public void set_ILCharterCP(int IndexLine, int Value) => SetAt("ILCharterCP", Value, IndexLine);
        public int get_ILProductGroupCP(int IndexLine) => GetAt<int>("ILProductGroupCP", IndexLine);
        public void set_ILProductGroupCP(int IndexLine, int Value) => SetAt("ILProductGroupCP", Value, IndexLine);
        public int get_ILProductCP(int IndexLine) => GetAt<int>("ILProductCP", IndexLine);
        public void set_ILProductCP(int IndexLine, int Value) => SetAt("ILProductCP", Value, IndexLine);
        public string get_ILProductNumber(int IndexLine) => GetAt<string>("ILProductNumber", IndexLine);
        public void set_ILProductNumber(int IndexLine, string Value) => SetAt("ILProductNumber", Value, IndexLine);
        public int get_ILProductItemCP(int IndexLine) => GetAt<int>("ILProductItemCP", IndexLine);
        public void set_ILProductItemCP(int IndexLine, int Value) => SetAt("ILProductItemCP", Value, IndexLine);
        public string get_ILProductItemDescriptor(int IndexLine, int Index) => GetAt<string>("ILProductItemDescriptor", IndexLine, Index);
        public void set_ILProductItemDescriptor(int IndexLine, int Index, string Value) => SetAt("ILProductItemDescriptor", Value, IndexLine, Index);
        public int get_ILProjectCP(int IndexLine) => GetAt<int>("ILProjectCP", IndexLine);
        public void set_ILProjectCP(int IndexLine, int Value) => SetAt("ILProjectCP", Value, IndexLine);
        public string get_ILProjectNumber(int IndexLine) => GetAt<string>("ILProjectNumber", IndexLine);
        public void set_ILProjectNumber(int IndexLine, string Value) => SetAt("ILProjectNumber", Value, IndexLine);
        public InvoicingLineType get_ILType(int IndexLine) => GetAt<InvoicingLineType>("ILType", IndexLine);
        public void set_ILType(int IndexLine, InvoicingLineType Value) => SetAt("ILType", Value, IndexLine);
        public int get_ILLineNumber(int IndexLine) => GetAt<int>("ILLineNumber", IndexLine);
        public void set_ILLineNumber(int IndexLine, int Value) => SetAt("ILLineNumber", Value, IndexLine);
        public string get_ILDescription(int IndexLine) => GetAt<string>("ILDescription", IndexLine);
        public void set_ILDescription(int IndexLine, string Value) => SetAt("ILDescription", Value, IndexLine);
        public double get_ILInvoicedQty(int IndexLine) => GetAt<double>("ILInvoicedQty", IndexLine);
        public void set_ILInvoicedQty(int IndexLine, double Value) => SetAt("ILInvoicedQty", Value, IndexLine);
        public double get_ILOrderedQty(int IndexLine) => GetAt<double>("ILOrderedQty", IndexLine);
        public void set_ILOrderedQty(int IndexLine, double Value) => SetAt("ILOrderedQty", Value, IndexLine);
        public double get_ILPriceBeforeDiscount(int IndexLine) => GetAt<double>("ILPriceBeforeDiscount", IndexLine);
        public void set_ILPriceBeforeDiscount(int IndexLine, double Value) => SetAt("ILPriceBeforeDiscount", Value, IndexLine);
        public int get_ILDiscountPercent(int IndexLine) => GetAt<int>("ILDiscountPercent", IndexLine);
        public void set_ILDiscountPercent(int IndexLine, int Value) => SetAt("ILDiscountPercent", Value, IndexLine);
        public double get_ILSellingPrice(int IndexLine) => GetAt<double>("ILSellingPrice", IndexLine);
        public void set_ILSellingPrice(int IndexLine, double Value) => SetAt("ILSellingPrice", Value, IndexLine);
        public double get_ILTotalAmount(int IndexLine) => GetAt<double>("ILTotalAmount", IndexLine);
        public void set_ILTotalAmount(int IndexLine, double Value) => SetAt("ILTotalAmount", Value, IndexLine);
        public int get_ILKeepBO(int IndexLine) => GetAt<int>("ILKeepBO", IndexLine);
        public void set_ILKeepBO(int IndexLine, int Value) => SetAt("ILKeepBO", Value, IndexLine);
        public int get_ILTaxLineRate(int IndexLine, int Index) => GetAt<int>("ILTaxLineRate", IndexLine, Index);
        public void set_ILTaxLineRate(int IndexLine, int Index, int Value) => SetAt("ILTaxLineRate", Value, IndexLine, Index);
        public double get_ILUnitTaxAmount(int IndexLine, int Index) => GetAt<double>("ILUnitTaxAmount", IndexLine, Index);
        public void set_ILUnitTaxAmount(int IndexLine, int Index, double Value) => SetAt("ILUnitTaxAmount", Value, IndexLine, Index);
        public int get_ILProductGroupNumber(int IndexLine) => GetAt<int>("ILProductGroupNumber", IndexLine);
        public void set_ILProductGroupNumber(int IndexLine, int Value) => SetAt("ILProductGroupNumber", Value, IndexLine);
    }

    public class Transaction027Class : TransactionClass, ITransaction027
    {
        public int InTermNumber { get => Get<int>(); set => Set(value); }
    }

    public class InvoicingClass : TransactionClass
    {
        public InvoicingType Key_InInvoiceType { get => GetKey<InvoicingType>(); set => SetKey(value); }
        public string Key_InInvoiceNumber { get => GetKey<string>(); set => SetKey(value); }
        public string InCustomerSupplierNumber => Get<string>();
        public string InISOCountryCode => Get<string>();
        public string InShipISOCountryCode => Get<string>();
    }

    public class InvoiceARClass : TransactionClass
    {
        public int Key_InOrderCP { get => GetKey<int>(); set => SetKey(value); }
        public PaymentARMode InDepositPaymentMode => Get<PaymentARMode>();
    }

    public class InvoicingLineClass : TransactionClass
    {
    }

    /// <summary>
    /// A deposit stands on its order card: InDepositIsPresent, InDepositAmount (what is left of it)
    /// and InDepositPaymentMode.
    /// </summary>
    public class CustomerPaymentClass : CardFile, ICustomerPayment
    {
        public CustomerPaymentClass() : base("CustomerPayment") { }

        public PaymentARType CPPaymentType { get => Get<PaymentARType>(); set => Set(value); }
        public int CPCustomerCP { get => Get<int>(); set => Set(value); }
        public DateTime CPPaymentDate { get => Get<DateTime>(); set => Set(value); }
        public PaymentARMode this[int Index] { get => GetAt<PaymentARMode>("CPPaymentMode", Index); set => SetAt("CPPaymentMode", value, Index); }
        public int CPReceivable { get => Get<int>(); set => Set(value); }
        public int CPCurrentDay { get => Get<int>(); set => Set(value); }
        public double Var_BalanceAmount { get; private set; }

        private static JObject Deposit(int orderCP)
        {
            JObject order = Company.Card("Transaction", orderCP);
            return order != null && Value<int>(order["InDepositIsPresent"]) != 0 && order["InDepositAmount"] != null ? order : null;
        }

        public int GetDepositBalance(int OrderCP)
        {
            JObject order = Deposit(OrderCP);
            if (order == null)
                return Status.NotFound;
            Var_BalanceAmount = Value<double>(order["InDepositAmount"]);
            return Status.Success;
        }

        public int AddInvoicingPayment(int InvoiceCP, int OrderCP, double DepositAmount)
        {
            JObject order = Deposit(OrderCP);
            if (order == null)
                return Status.NotFound;
            double left = Value<double>(order["InDepositAmount"]);
            if (Math.Round(DepositAmount - left, 2) > 0)
                return Status.DepositExceeded;
            order["InDepositAmount"] = Math.Round(left - DepositAmount, 2);
            return Status.Success;
        }
    }
}
