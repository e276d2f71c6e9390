/*
 * Declares a COM-imported product record interface, extending IBaseDataKey, whose members the
 * runtime forwards to the component by dispatch id. Scalar values are plain int, double or
 * DateTime properties, and text values are marshaled as BSTR in both directions. Members that take
 * indexes are written as indexers or as get_/set_ method pairs sharing one DispId. FindKey,
 * FirstKey and NextKey share one signature, an index plus a GetCard flag, alongside a CardPos
 * property and a GetCard method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AcoSDK
{
    /// <summary>
    /// COM interface: the GUID and every DispId must match the component's type
    /// library, because calls are bound by these ids, not by member names or order.
    /// </summary>
    [ComImportAttribute()]
		[GuidAttribute("000000BD-0000-000F-1000-000AC0BA1001")]
		public interface IProduct : IBaseDataKey
    {
        
        /// <summary>
        /// The parameter is named like the CardPos property at DispId 81, but they are separate
        /// members with their own ids.
        /// </summary>
        [DispId(1)]  
        int GetCard([In] int CardPos);
        [DispId(81)]
        int CardPos{[DispId(81)] get; [DispId(81)] [param:In]set;}
        /// <summary>
        /// FindKey, FirstKey and NextKey differ only in DispId (33, 35, 38), so a wrong id here
        /// would silently call a different method with the same arguments.
        /// </summary>
        [DispId(33)]
        int FindKey([In] int Index, [In] bool GetCard);
        [DispId(35)]
        int FirstKey([In] int Index, [In] bool GetCard);
        [DispId(38)]
        int NextKey([In] int Index, [In] bool GetCard);
        [DispId(42)]
        void BlankKey();
         [DispId(101)]
        int PrStatus {[DispId(101)] get; [DispId(101)] [param:In]set;}
         [DispId(102)]
        int PrUnique {[DispId(102)] get; [DispId(102)] [param:In]set;}
         [DispId(103)]
        int PrUsed {[DispId(103)] get; [DispId(103)] [param:In]set;}
         [DispId(104)]
        int PrUniqueUser {[DispId(104)] get; [DispId(104)] [param:In]set;}
         /// <summary>
         /// DateTime members use the runtime's default COM marshaling, which exchanges them as OLE
         /// Automation DATE values.
         /// </summary>
         [DispId(105)]
        DateTime PrTimeModified {[DispId(105)] get; [DispId(105)] [param:In]set;}
        
        [DispId(106)]
        int PrSegmentCP {[DispId(106)] get; [DispId(106)] [param: In]set;}
        
        [DispId(107)]
        int PrProductSegment {[DispId(107)] get; [DispId(107)] [param: In]set;}
        
        [DispId(108)]
        int PrTaxExceptionCP {[DispId(108)] get; [DispId(108)] [param: In]set;}
        
        [DispId(109)]
        int PrProductTaxException {[DispId(109)] get; [DispId(109)] [param: In]set;}
        
        [DispId(110)]
        int PrProductGroupCP {[DispId(110)] get; [DispId(110)] [param: In]set;}
        
         [DispId(111)]
        string PrNumber {[DispId(111)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(111)] [param:In] [param: MarshalAs(UnmanagedType.BStr)]set;}
        /// <summary>
        /// IndexerName makes the compiled property PrSortKey, while C# callers still write
        /// product[i]; the component binds it through DispId 112, not by name.
        /// </summary>
        [IndexerName("PrSortKey")]
        [DispId(112)]
        string this[[In] int Index] {[ DispId(112)] [return: MarshalAs(UnmanagedType.BStr)]get; [DispId(112)] [param: In] [param: MarshalAs(UnmanagedType.BStr)]set;}
        /// <summary>
        /// C# allows only one indexer per type, so the indexed PrDescription is declared as
        /// SpecialName get_/set_ methods; both must keep DispId 113 to act as one property's get
        /// and put.
        /// </summary>
        [SpecialName]
        [DispId(113)]
        [return: MarshalAs(UnmanagedType.BStr)]    
        string get_PrDescription([In] int Index);
        /// <summary>
        /// The new value comes after the index, matching the COM property-put rule that the
        /// assigned value is the final argument.
        /// </summary>
        [SpecialName]
        [DispId(113)]
        void set_PrDescription([In] int Index, [In, MarshalAs(UnmanagedType.BStr)]string Value);
         [DispId(114)]
        string PrComments {[DispId(114)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(114)] [param: In] [param: MarshalAs(UnmanagedType.BStr)]set;}
         [DispId(116)]
        string PrUnitCode {[DispId(116)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(116)] [param: In] [param: MarshalAs(UnmanagedType.BStr)]set;}
         [DispId(117)]
        string PrLongUnitCode {[DispId(117)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(117)] [param: In] [param: MarshalAs(UnmanagedType.BStr)]set;}
         [DispId(118)]
        double PrMaximumQty {[DispId(118)] get; [DispId(118)] [param: In]set;}
         [DispId(119)]
        double PrReorderPoint {[DispId(119)] get; [DispId(119)] [param: In]set;}
         [DispId(120)]
        int PrDelivery {[DispId(120)] get; [DispId(120)] [param: In]set;}
         [DispId(121)]
        string PrLocation {[DispId(121)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(121)] [param: In] [param: MarshalAs(UnmanagedType.BStr)]set;}
        /// <summary>
        /// PrSellingPrice takes two indexes, IndexList first and then Index; swapping them in a
        /// call still compiles but addresses a different price.
        /// </summary>
        [SpecialName]
        [DispId(122)]
        double get_PrSellingPrice([In] int IndexList, [In] int Index);
        /// <summary>
        /// As with PrDescription, Value must stay last and share DispId 122 with the getter.
        /// </summary>
        [SpecialName]
        [DispId(122)]
        void set_PrSellingPrice([In] int IndexList, [In] int Index, [In]double Value);
         [DispId(125)]
        double PrLastCost {[DispId(125)] get; [DispId(125)] [param: In]set;}
         [DispId(126)]
        double PrAverageCost {[DispId(126)] get; [DispId(126)] [param: In]set;}
        
        /// <summary>
        /// A single-index int property expressed the same way; a value is read with
        /// get_PrProductSuppliersCP(i) and written with set_PrProductSuppliersCP(i, v).
        /// </summary>
        [SpecialName]
        [DispId(127)]
        int get_PrProductSuppliersCP([In] int Index);
        [SpecialName]
        [DispId(127)]
        void set_PrProductSuppliersCP([In] int Index, [In]int Value);
        
         [DispId(128)]
        int PrBoAllowed {[DispId(128)] get; [DispId(128)] [param: In]set;}
         [DispId(129)]
        int PrProductBoAllowed {[DispId(129)] get; [DispId(129)] [param: In]set;}
         [DispId(130)]
        double PrQtyOnHand {[DispId(130)] get; [DispId(130)] [param: In]set;}
         [DispId(131)]
        double PrQtyOrdered {[DispId(131)] get; [DispId(131)] [param: In]set;}
         [DispId(132)]
        double PrQtyBidded {[DispId(132)] get; [DispId(132)] [param: In]set;}
         [DispId(133)]
        double PrQtyReserved {[DispId(133)] get; [DispId(133)] [param: In]set;}
         [DispId(134)]
        double PrQtyPurchasing {[DispId(134)] get; [DispId(134)] [param: In]set;}
         [DispId(135)]
        double PrDemoQty {[DispId(135)] get; [DispId(135)] [param: In]set;}
         [DispId(136)]
        double PrQtyUnderRepair {[DispId(136)] get; [DispId(136)] [param: In]set;}
         [DispId(137)]
        double PrTotalOnHand {[DispId(137)] get; [DispId(137)] [param: In]set;}
         [DispId(138)]
        double PrTotalOrdered {[DispId(138)] get; [DispId(138)] [param: In]set;}
         [DispId(139)]
        double PrTotalBidded {[DispId(139)] get; [DispId(139)] [param: In]set;}
         [DispId(140)]
        double PrTotalReserved {[DispId(140)] get; [DispId(140)] [param: In]set;}
         [DispId(141)]
        double PrTotalPurchasing {[DispId(141)] get; [DispId(141)] [param: In]set;}
         /// <summary>
         /// DispIds in this interface are not contiguous, so a new member's id must be read from
         /// the type library rather than derived from its neighbours.
         /// </summary>
         [DispId(143)]
        DateTime PrForecastDate {[DispId(143)] get; [DispId(143)][param: In] set;}

         [DispId(144)]
        DateTime PrAvailableDate {[DispId(144)] get; [DispId(144)][param: In] set;}

         [DispId(145)]
        int PrActive {[DispId(145)] get; [DispId(145)] [param: In]set;}
         [DispId(146)]
        int PrHasSerialNumber {[DispId(146)] get; [DispId(146)] [param: In]set;}
         [DispId(147)]
        int PrSerialNumberRequired {[DispId(147)] get; [DispId(147)] [param: In]set;}
         [DispId(148)]
        int PrShowComment {[DispId(148)] get; [DispId(148)] [param: In]set;}
         [DispId(150)]
        int PrPrintCommentInTransactions {[DispId(150)] get; [DispId(150)] [param: In]set;}
        [DispId(258)]
        int PRSegmentNumber {[DispId(258)] get; [DispId(258)] [param: In]set;}
        
         /// <summary>
         /// PKey_PrNumber (1125) and PrNumber (111) have separate DispIds, so they are distinct
         /// properties on the component despite the shared name part.
         /// </summary>
         [DispId(1125)]
        string PKey_PrNumber {[DispId(1125)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1125)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set;}
        /// <summary>
        /// Likewise Key_PrCardPos (1135) is a different member from CardPos (81); assigning one is
        /// not shown here to affect the other.
        /// </summary>
        [DispId(1135)]
        int Key_PrCardPos {[DispId(1135)] get; [DispId(1135)] [param: In]set;}
    }
}
