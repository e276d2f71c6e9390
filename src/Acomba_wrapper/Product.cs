/*
 * Holds one inventory item for the wrapper to pass around: its code, labels in French, English and
 * Spanish, price and tax settings, quantities, costs, reorder limits, serial number and UPC
 * settings, comments and status values. It has no behaviour except a supplier list that is created
 * on first use. Related products, component items and specs are plain lists that stay null until a
 * caller assigns them.
 */
using AcoSDK;
using System;
using System.Collections.Generic;
using log4net;

namespace Acomba_wrapper
{
    public class Product : BaseEntity
    {
        private static readonly log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(Product));

        public static readonly int MAX_SUPPLIER = 50;

        /// <summary>
        /// Backing field for productSuppliersCP. It stays null until that getter is first read.
        /// </summary>
        private List<int> _productSuppliersCP;

        public int categoryItemCP { get; set; }
        public String code { get; set; }
        public String labelFR { get; set; }
        public String labelEN { get; set; }
        public String labelES { get; set; }
        public String description { get; set; }
        public double price { get; set; }
        /// <summary>
        /// Null until assigned, unlike productSuppliersCP, so callers must check it or create the
        /// list before adding entries.
        /// </summary>
        public List<RelatedProduct> relatedProducts { get; set; }
        public List<Product> productItems { get; set; }
        /// <summary>
        /// There is no setter, so callers fill the list returned here. The getter creates an empty
        /// list on first read and then returns that same list every time, so it is never null.
        /// </summary>
        public List<int> productSuppliersCP
        {
            get { return _productSuppliersCP ?? (_productSuppliersCP = new List<int>()); }
        }

        public System.Collections.Generic.List<string> specs { get; set; }
        public bool taxable { get; set; }
        public int productGroupCP { get; set; }
        public int taxExceptionCP { get; set; }
        /// <summary>
        /// This group of qty fields and the total fields below are separate settable values;
        /// nothing in this class derives one from the other or keeps them consistent.
        /// </summary>
        public double qtyOnHand { get; set; }
        public double qtyOrdered { get; set; }
        public double qtyBidded { get; set; }
        public double qtyReserved { get; set; }
        public double qtyPurchasing { get; set; }
        public double availableQty { get; set; }
        public double demoQty { get; set; }
        public double qtyUnderRepair { get; set; }
        public bool taxesIncluded { get; set; }
        public bool productSegment { get; set; }
        public int segmentCP { get; set; }
        public int segmentNumber { get; set; }
        public bool hasSerialNumber { get; set; }
        public bool serialNumberRequired { get; set; }
        public String longUnitCode { get; set; }
        public String unitCode { get; set; }
        public String location { get; set; }
        public String upc { get; set; }
        public bool variableUPC { get; set; }
        public String sortKey1 { get; set; }
        public String sortKey2 { get; set; }
        public String comments { get; set; }
        public bool showComment { get; set; }
        public bool printCommentInTransactions { get; set; }
        public double lastCost { get; set; }
        public double averageCost { get; set; }
        /// <summary>
        /// Totals are set independently of the matching qty fields above.
        /// </summary>
        public double totalOnHand { get; set; }
        public double totalOrdered { get; set; }
        public double totalBidded { get; set; }
        public double totalReserved { get; set; }
        public double totalPurchasing { get; set; }
        public double totalAvailableQty { get; set; }
        public double reorderPoint { get; set; }
        public double maximumQty { get; set; }
        public bool productBoAllowed { get; set; }
        public bool boAllowed { get; set; }
        public int delivery { get; set; }
        /// <summary>
        /// A DateTime left unset holds DateTime.MinValue, not null, so callers cannot tell an unset
        /// date from a real one by checking for null.
        /// </summary>
        public DateTime forecastDate { get; set; }
        public DateTime availableDate { get; set; }
        public String hashing { get; set; }
        public bool status { get; set; }
        public bool used { get; set; }
        public int uniqueUser { get; set; }
        public DateTime timeModified { get; set; }
        /// <summary>
        /// An int, unlike the bool status field above, so it can hold values other than on and off.
        /// </summary>
        public int active { get; set; }
    }
}
