// Stand-in for the accounting engine's SDK (see README): the customer card files and those that
// a customer card names.
using System;
using Newtonsoft.Json.Linq;

namespace AcoSDK
{
    public class CustomerClass : CardFile
    {
        public CustomerClass() : base("Customer", 1, "CuNumber") { }

        /// <summary>
        /// The card positions follow the numbers the card holds.
        /// </summary>
        protected override void OnWrite(JObject card)
        {
            card["CuTermCP"] = Locate("CustomerTerm", "CTNumber", card["CuTermNumber"]);
            card["CuProjectCP"] = Locate("Project", "PrNumber", card["CuProjectNumber"]);
            card["CuTerritoryCP"] = Locate("Territory", "TeNumber", card["CuTerritoryNumber"]);
            card["CuSalesRepCP"] = Locate("SalesRep", "SRNumber", card["CuSalesRepNumber"]);
            card["CuInvoicedToCP"] = Locate("Customer", "CuNumber", card["CuInvoicedToNumber"]);
        }

        public string PKey_CuNumber { get => GetKey<string>(); set => SetKey(value); }
        public int Key_CuCardPos => KeyCardPos;

        public int CuUnique => Get<int>();
        public int CuActive { get => Get<int>(); set => Set(value); }
        public DateTime CuTimeModified => Get<DateTime>();
        public string CuNumber { get => Get<string>(); set => Set(value); }
        public string CuName { get => Get<string>(); set => Set(value); }
        public string CuCareOf { get => Get<string>(); set => Set(value); }
        public string CuAddress { get => Get<string>(); set => Set(value); }
        public string CuCity { get => Get<string>(); set => Set(value); }
        public string CuPostalCode { get => Get<string>(); set => Set(value); }
        public string CuProvince { get => Get<string>(); set => Set(value); }
        public string CuISOCountryCode { get => Get<string>(); set => Set(value); }
        public string CuComment { get => Get<string>(); set => Set(value); }
        public int CuShowComment { get => Get<int>(); set => Set(value); }
        public int CuLanguage { get => Get<int>(); set => Set(value); }
        public int CuOrderAllowed { get => Get<int>(); set => Set(value); }
        public int CuReceivable => Get<int>();
        public int CuTaxGroupCP { get => Get<int>(); set => Set(value); }
        public int CuDiscountAllowed => Get<int>();
        public int CuDiscountNumber => Get<int>();
        public int CuTerritoryNumber { get => Get<int>(); set => Set(value); }
        public int CuTerritoryCP => Get<int>();
        public string CuProjectNumber { get => Get<string>(); set => Set(value); }
        public int CuProjectCP => Get<int>();
        public int CuTermNumber { get => Get<int>(); set => Set(value); }
        public int CuTermCP => Get<int>();
        public int CuSalesRepNumber { get => Get<int>(); set => Set(value); }
        public int CuSalesRepCP => Get<int>();
        public string CuInvoicedToNumber => Get<string>();
        public int CuInvoicedToCP => Get<int>();
        public int CuShippingNumber => Get<int>();
        public int CuShippingCP => Get<int>();

        public string get_CuEMail(EMailType Index) => GetAt<string>("CuEMail", (int)Index);
        public void set_CuEMail(EMailType Index, string Value) => SetAt("CuEMail", Value, (int)Index);
        public string get_CuPhoneNumber(PhoneType Index) => GetAt<string>("CuPhoneNumber", (int)Index);
        public void set_CuPhoneNumber(PhoneType Index, string Value) => SetAt("CuPhoneNumber", Value, (int)Index);
        public string get_CuPhoneExtention(PhoneType Index) => GetAt<string>("CuPhoneExtention", (int)Index);
        public void set_CuPhoneExtention(PhoneType Index, string Value) => SetAt("CuPhoneExtention", Value, (int)Index);
        public string get_CuPhoneDescription(PhoneType Index) => GetAt<string>("CuPhoneDescription", (int)Index);
        public void set_CuPhoneDescription(PhoneType Index, string Value) => SetAt("CuPhoneDescription", Value, (int)Index);

        /// <summary>
        /// Card positions of the taxes the customer is exempted from.
        /// </summary>
        public int this[int Index] { get { return GetAt<int>("CuExemptedTaxCP", Index); } }
    }

    /// <summary>
    /// Control card 1 holds the tax group of each receivable account.
    /// </summary>
    public class ControlCustomerClass : CardFile, ControlCustomer
    {
        public ControlCustomerClass() : base("ControlCustomer") { }

        public int this[int Receivable] { get { return GetAt<int>("CCTaxGroupCP", Receivable); } }
    }

    public class TerritoryClass : CardFile
    {
        public TerritoryClass() : base("Territory", 1, "TeNumber") { }

        public int PKey_TeNumber { get => GetKey<int>(); set => SetKey(value); }
        public string TeDescription => Get<string>();
    }

    public class SalesRepClass : CardFile
    {
        public SalesRepClass() : base("SalesRep", 1, "SRNumber") { }

        public int PKey_SRNumber { get => GetKey<int>(); set => SetKey(value); }
        public int Key_SRCardPos => KeyCardPos;
        public string SRName => Get<string>();
    }

    public class CustomerTermClass : CardFile
    {
        public CustomerTermClass() : base("CustomerTerm", 1, "CTNumber") { }

        public int PKey_CTNumber { get => GetKey<int>(); set => SetKey(value); }
        public string CTDescription => Get<string>();
    }

    public class ProjectClass : CardFile
    {
        public ProjectClass() : base("Project", 1, "PrNumber") { }

        public string PKey_PrNumber { get => GetKey<string>(); set => SetKey(value); }
        public string PrDescription => Get<string>();
    }

    public class DiscountClass : CardFile
    {
        public DiscountClass() : base("Discount", 1, "DiNumber") { }

        public int PKey_DiNumber { get => GetKey<int>(); set => SetKey(value); }
        public string DiDescription => Get<string>();

        /// <summary>
        /// Discount rates in hundredths of a percent.
        /// </summary>
        public int this[int Index] { get { return GetAt<int>("DiDiscount", Index); } }
    }
}
