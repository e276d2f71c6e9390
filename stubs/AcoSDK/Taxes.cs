// Stand-in for the accounting engine's SDK (see README): the tax card files. A tax has one rate a
// rate line, 0 to 9; a tax group or a tax exception lists tax card positions from slot 1 on.
using System;

namespace AcoSDK
{
    public class TaxClass : CardFile
    {
        public TaxClass() : base("Tax") { }

        public string TaNumber => Get<string>();
        public string TaTaxNumber => Get<string>();
        public int TaUnique => Get<int>();
        public int TaCollectedTaxesCharterCP => Get<int>();

        /// <summary>
        /// The rate of a rate line in hundredths of a percent.
        /// </summary>
        public int this[int Index] => (int)Math.Round(GetAt<double>("TaCompleteTaxRate", Index) * 100);
    }

    public class Tax029Class : TaxClass
    {
        /// <summary>
        /// The rate of a rate line in percent.
        /// </summary>
        public double get_TaCompleteTaxRate(int Index) => GetAt<double>("TaCompleteTaxRate", Index);
    }

    public class TaxGroupClass : CardFile, TaxGroup
    {
        public TaxGroupClass() : base("TaxGroup", 1, "TGNumber") { }

        public string TGNumber => Get<string>();
        public int TGUnique => Get<int>();
        public DateTime TGTimeModified => Get<DateTime>();
        public int this[int Index] => GetAt<int>("TGTaxCP", Index);
        public int get_TGDefaultTaxRate(int Index) => GetAt<int>("TGDefaultTaxRate", Index);
        public TaxType get_TGTaxType(int Index) => GetAt<TaxType>("TGTaxType", Index);
    }

    public class TaxExceptionClass : CardFile
    {
        public TaxExceptionClass() : base("TaxException") { }

        public string TeDescription => Get<string>();
        public int TeUnique => Get<int>();
        public DateTime TeTimeModified => Get<DateTime>();
        public int this[int Index] => GetAt<int>("TETaxCP", Index);
        public int get_TETaxRateLine(int Index) => GetAt<int>("TETaxRateLine", Index);
        public TaxType get_TETaxType(int Index) => GetAt<TaxType>("TETaxType", Index);
        public double get_TETaxAmount(int Index) => GetAt<double>("TETaxAmount", Index);
    }
}
