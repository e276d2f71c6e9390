/*
 * Declares a COM enum of three email slots and a COM-imported interface over a customer payment
 * record, extending IBaseDataKey. Every member has no managed body: calls go to the COM object,
 * which is matched on the Guid and picked out by DispId. Properties share one DispId between get
 * and set, so both reach the same COM property.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AcoSDK
{
    [Guid("00000036-0000-000F-1000-000AC0BA1001")]
    public enum EMailType
    {
        /// <summary>
        /// Min and Max alias One and Three, so a loop from EMail_Min to EMail_Max visits 1, 2, 3;
        /// since the names share values, ToString on 1 may give either name.
        /// </summary>
        EMail_Min = 1,
        EMail_One = 1,
        EMail_Two = 2,
        EMail_Three = 3,
        EMail_Max = 3
    }

    [Guid("000000E5-0000-000F-1000-000AC0BA1001")]
    [ComImport()]
    public interface ICustomerPayment : IBaseDataKey
    {
        
        /// <summary>
        /// Takes an order's CP and returns an int worked out by the COM object.
        /// </summary>
        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetDepositBalance([In] int OrderCP);
        
        /// <summary>
        /// All three arguments pass in by value; the int result comes back from the COM call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(67)]
        int AddInvoicingPayment([In] int InvoiceCP, [In] int OrderCP, [In] double DepositAmount);

        [DispId(105)]
        PaymentARType CPPaymentType { [MethodImpl(MethodImplOptions.InternalCall), DispId(105)]
    get; [MethodImpl(MethodImplOptions.InternalCall), DispId(105)] [param: In]
    set; }

    [DispId(107)]
    int CPCustomerCP { [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
    get; [MethodImpl(MethodImplOptions.InternalCall), DispId(107)] [param: In]
    set; }

    [DispId(109)]
    DateTime CPPaymentDate { [MethodImpl(MethodImplOptions.InternalCall), DispId(109)]
    get; [MethodImpl(MethodImplOptions.InternalCall), DispId(109)] [param: In]
    set; }

    /// <summary>
    /// IndexerName makes COM see this indexer as a property named CPPaymentMode that takes an
    /// Index, read and written through DispId 112.
    /// </summary>
    [IndexerName("CPPaymentMode")]
    [DispId(112)]
    PaymentARMode this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(112)]
    get; [MethodImpl(MethodImplOptions.InternalCall), DispId(112)] [param: In]
    set; }

    [DispId(123)]
    int CPReceivable { [MethodImpl(MethodImplOptions.InternalCall), DispId(123)]
    get; [MethodImpl(MethodImplOptions.InternalCall), DispId(123)] [param: In]
    set; }

    [DispId(124)]
    int CPCurrentDay { [MethodImpl(MethodImplOptions.InternalCall), DispId(124)]
    get; [MethodImpl(MethodImplOptions.InternalCall), DispId(124)] [param: In]
    set; }
    
    /// <summary>
    /// Read-only here: the balance comes from the COM object and can't be set through this
    /// interface.
    /// </summary>
    [DispId(1637)]
    double Var_BalanceAmount { [MethodImpl(MethodImplOptions.InternalCall), DispId(1637)]
    get; }
    }
}
