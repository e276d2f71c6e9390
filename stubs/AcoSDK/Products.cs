// Stand-in for the accounting engine's SDK (see README): the product card files. ProductClass,
// Product022Class and Product033Class are views of the same product cards.
using System;

namespace AcoSDK
{
    public class ProductClass : CardFile, IProduct
    {
        public ProductClass() : base("Product", 1, "PrNumber") { }

        public int PrStatus { get => Get<int>(); set => Set(value); }
        public int PrUnique { get => Get<int>(); set => Set(value); }
        public int PrUsed { get => Get<int>(); set => Set(value); }
        public int PrUniqueUser { get => Get<int>(); set => Set(value); }
        public DateTime PrTimeModified { get => Get<DateTime>(); set => Set(value); }
        public int PrSegmentCP { get => Get<int>(); set => Set(value); }
        public int PrProductSegment { get => Get<int>(); set => Set(value); }
        public int PrTaxExceptionCP { get => Get<int>(); set => Set(value); }
        public int PrProductTaxException { get => Get<int>(); set => Set(value); }
        public int PrProductGroupCP { get => Get<int>(); set => Set(value); }
        public string PrNumber { get => Get<string>(); set => Set(value); }
        public string PrComments { get => Get<string>(); set => Set(value); }
        public string PrUnitCode { get => Get<string>(); set => Set(value); }
        public string PrLongUnitCode { get => Get<string>(); set => Set(value); }
        public double PrMaximumQty { get => Get<double>(); set => Set(value); }
        public double PrReorderPoint { get => Get<double>(); set => Set(value); }
        public int PrDelivery { get => Get<int>(); set => Set(value); }
        public string PrLocation { get => Get<string>(); set => Set(value); }
        public double PrLastCost { get => Get<double>(); set => Set(value); }
        public double PrAverageCost { get => Get<double>(); set => Set(value); }
        public int PrBoAllowed { get => Get<int>(); set => Set(value); }
        public int PrProductBoAllowed { get => Get<int>(); set => Set(value); }
        public double PrQtyOnHand { get => Get<double>(); set => Set(value); }
        public double PrQtyOrdered { get => Get<double>(); set => Set(value); }
        public double PrQtyBidded { get => Get<double>(); set => Set(value); }
        public double PrQtyReserved { get => Get<double>(); set => Set(value); }
        public double PrQtyPurchasing { get => Get<double>(); set => Set(value); }
        public double PrDemoQty { get => Get<double>(); set => Set(value); }
        public double PrQtyUnderRepair { get => Get<double>(); set => Set(value); }
        public double PrTotalOnHand { get => Get<double>(); set => Set(value); }
        public double PrTotalOrdered { get => Get<double>(); set => Set(value); }
        public double PrTotalBidded { get => Get<double>(); set => Set(value); }
        public double PrTotalReserved { get => Get<double>(); set => Set(value); }
        public double PrTotalPurchasing { get => Get<double>(); set => Set(value); }
        public DateTime PrForecastDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime PrAvailableDate { get => Get<DateTime>(); set => Set(value); }
        public int PrActive { get => Get<int>(); set => Set(value); }
        public int PrHasSerialNumber { get => Get<int>(); set => Set(value); }
        public int PrSerialNumberRequired { get => Get<int>(); set => Set(value); }
        public int PrShowComment { get => Get<int>(); set => Set(value); }
        public int PrPrintCommentInTransactions { get => Get<int>(); set => Set(value); }
        public int PRSegmentNumber { get => Get<int>(); set => Set(value); }
        public string PKey_PrNumber { get => GetKey<string>(); set => SetKey(value); }
        public int Key_PrCardPos { get => KeyCardPos; set => KeyCardPos = value; }

        /// <summary>
        /// Sort keys 1 and 2.
        /// </summary>
        public string this[int Index] { get => GetAt<string>("PrSortKey", Index); set => SetAt("PrSortKey", value, Index); }

        /// <summary>
        /// Descriptions 1 to 3, one a language.
        /// </summary>
        public string get_PrDescription(int Index) => GetAt<string>("PrDescription", Index);
        public void set_PrDescription(int Index, string Value) => SetAt("PrDescription", Value, Index);
        public double get_PrSellingPrice(int IndexList, int Index) => GetAt<double>("PrSellingPrice", IndexList, Index);
        public void set_PrSellingPrice(int IndexList, int Index, double Value) => SetAt("PrSellingPrice", Value, IndexList, Index);
        public int get_PrProductSuppliersCP(int Index) => GetAt<int>("PrProductSuppliersCP", Index);
        public void set_PrProductSuppliersCP(int Index, int Value) => SetAt("PrProductSuppliersCP", Value, Index);
    }

    public class Product022Class : ProductClass, Product022
    {
        public double PrAvailableQty => Get<double>();
        public int PrTaxesIncluded => Get<int>();
        public string PrUPC => Get<string>();
        public int PrVariableUPC => Get<int>();
        public double PrTotalAvailableQty => Get<double>();
    }

    public class Product033Class : Product022Class, Product033
    {
        public string PrHashing => Get<string>();
    }

    /// <summary>
    /// The components of a kit: child product numbers and their quantities, from slot 1 on.
    /// </summary>
    public class ComponentsClass : CardFile
    {
        public ComponentsClass() : base("Components", 1, "CoMasterProductNumber") { }

        public string Key_CoMasterProductNumber { get => GetKey<string>(); set => SetKey(value); }
        public string get_CoChildProductNumber(int Index) => GetAt<string>("CoChildProductNumber", Index);
        public double this[int Index] => GetAt<double>("CoChildQty", Index);
    }

    public class SegmentClass : CardFile
    {
        public SegmentClass() : base("Segment") { }

        public int SeCategoryCount => Get<int>();
        public int this[int Index] => GetAt<int>("SeCategoryCP", Index);
    }

    public class CategoryClass : CardFile
    {
        public CategoryClass() : base("Category") { }

        public string CaNumber => Get<string>();
    }

    public class CategoryItemClass : CardFile
    {
        public CategoryItemClass() : base("CategoryItem") { }

        public string CINumber => Get<string>();
    }

    /// <summary>
    /// One card a product item of a segmented product, with up to three category items.
    /// </summary>
    public class ProductItemClass : CardFile
    {
        public ProductItemClass() : base("ProductItem", 1, "PIProductNumber") { }

        public string Key_PIProductNumber { get => GetKey<string>(); set => SetKey(value); }
        public int Key_PICardPos => KeyCardPos;
        public string PIProductNumber => Get<string>();
        public int PIProductCP => Get<int>();
        public int PIDefaultPrice => Get<int>();
        public double get_PISellingPrice(int IndexList, int Index) => GetAt<double>("PISellingPrice", IndexList, Index);
        public int this[int Index] => GetAt<int>("PIItemCategsCP", Index);
    }

    public class ProductGroupClass : CardFile
    {
        public ProductGroupClass() : base("ProductGroup", 1, "PGNumber") { }

        public int PKey_PGNumber { get => GetKey<int>(); set => SetKey(value); }
        public int PGUnique => Get<int>();
        public DateTime PGTimeModified => Get<DateTime>();
        public string PGDescription => Get<string>();
        public int PGTaxExceptionCP => Get<int>();

        /// <summary>
        /// Account card positions; 0 is the sales account.
        /// </summary>
        public int this[int Index] => GetAt<int>("PGAccountCP", Index);
    }
}
