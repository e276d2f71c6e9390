// Stand-in for the accounting engine's SDK (see README): the enums and interfaces that the
// service uses, with only the members it calls.
namespace AcoSDK
{
    public enum PhoneType
    {
        Ph_Min = 1,
        Ph_Fax = 2,
        Ph_User1 = 3,
        Ph_User2 = 4
    }

    /// <summary>
    /// ITp_Min is the invoice.
    /// </summary>
    public enum InvoicingType
    {
        ITp_Min = 1,
        ITp_Order = 2
    }

    /// <summary>
    /// IL_Min is the invoicing line; a cleared line holds 0.
    /// </summary>
    public enum InvoicingLineType
    {
        IL_Min = 0,
        IL_Invoicing = 0,
        IL_Order = 1,
        IL_Posting = 2,
        IL_Shipping = 3,
        IL_Tax = 4
    }

    /// <summary>
    /// 0 is a plain tax.
    /// </summary>
    public enum TaxType
    {
        TT_TaxableTax = 1,
        TT_FixedAmount = 2,
        TT_TaxableFixedAmount = 3
    }

    public enum TransARType
    {
    }

    public enum PaymentARType
    {
        PM_Min = 1
    }

    public enum PaymentARMode
    {
    }

    public interface IBaseData
    {
    }

    public interface IBaseDataKey : IBaseData
    {
    }

    public interface TaxGroup
    {
        int GetCard(int CardPos);
        int FreeCard();
    }

    public interface ControlCustomer
    {
        int GetCard(int CardPos);
        int this[int Receivable] { get; }
    }

    public interface Product022
    {
        int GetCard(int CardPos);
        int Key_PrCardPos { get; set; }
        double PrAvailableQty { get; }
        int PrTaxesIncluded { get; }
        string PrUPC { get; }
        int PrVariableUPC { get; }
        double PrTotalAvailableQty { get; }
    }

    public interface Product033 : Product022
    {
        string PrHashing { get; }
    }

    public interface ITransaction027 : ITransaction
    {
        int InTermNumber { get; set; }
    }
}
