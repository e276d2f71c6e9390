/*
 * Checks how the service reads products: one product by code with its labels, kit contents, items
 * and tax flag, and product lists filtered by text or modification date. Every call takes a
 * language code, which decides which label field receives which description. Paging arguments are
 * an offset then a count, and a count of 0 returns all remaining products.
 */
using System;
using System.Linq;
using Acomba_wrapper;
using Xunit;

public class ProductTests
{
    private readonly AcombaWebService service = new AcombaWebService();

    [Fact]
    public void GetProductReadsTheProductWithItsKitFlattenedAndTheSdk33Fields()
    {
        // KIT-01's relation list is asserted with each related product's code and quantity,
        // SOUS-KIT included.
        Product kit = service.GetProduct("KIT-01", "fr");

        Assert.Equal(new[] { "KIT-01", "Trousse de réparation", "Repair kit", "Kit de reparación" },
            new[] { kit.code, kit.labelFR, kit.labelEN, kit.labelES });
        Assert.Equal(60, kit.price);
        Assert.Equal(new[] { "SOUS-KIT x2", "VIS-100 x6", "MART-01 x1" }, kit.relatedProducts.Select(r => r.product.code + " x" + r.quantity));
        // Hashing, UPC and available quantity are read along with the code, labels and price.
        Assert.Equal("H-KIT-01", kit.hashing);
        Assert.Equal("062000000002", kit.upc);
        Assert.Equal(38, kit.availableQty);
        Assert.Equal(new[] { 5, 7 }, service.GetProduct("VIS-100", "fr").productSuppliersCP);
        // An unknown code gives null.
        Assert.Null(service.GetProduct("INCONNU", "fr"));
    }

    [Fact]
    public void GetProductPlacesTheLabelsByLanguage()
    {
        // The first description always lands in the requested language's field: for "en" labelEN
        // is "Marteau" and labelFR takes "Hammer"; for "es" labelES takes "Marteau" and labelEN
        // gets "Martillo".
        Product en = service.GetProduct("MART-01", "en");
        Product other = service.GetProduct("MART-01", "es");

        Assert.Equal(new[] { "Marteau", "Hammer", "Martillo" }, new[] { en.labelEN, en.labelFR, en.labelES });
        Assert.Equal(new[] { "Marteau", "Hammer", "Martillo" }, new[] { other.labelES, other.labelFR, other.labelEN });
    }

    [Fact]
    public void GetProductListsTheItemsOfASegmentedProduct()
    {
        // Each item is named by code and spec values, priced on its own, and its French label adds
        // each segment name and value to the product's label.
        Product shirt = service.GetProduct("CHEM-01", "fr");

        Assert.Equal(new[] { "CHEM-01-ROUGE-M", "CHEM-01-BLEU-M" }, shirt.productItems.Select(p => p.code));
        Assert.Equal(new[] { "ROUGE M", "BLEU M" }, shirt.productItems.Select(p => string.Join(" ", p.specs)));
        Assert.Equal(new[] { 20.0, 22.0 }, shirt.productItems.Select(p => p.price));
        Assert.Equal("Chemise de travail COULEUR: BLEU TAILLE: M", shirt.productItems[1].labelFR);
        // A product without segments has null items, not an empty list.
        Assert.Null(service.GetProduct("MART-01", "fr").productItems);
    }

    [Fact]
    public void GetProductIsTaxableUnlessItsTaxExceptionHasNoRate()
    {
        // Taxability depends on the exception's rates, not on having one: exception 2 still leaves
        // CAFE-01 taxable, while exception 1 makes LIVRE-01 non-taxable.
        Product book = service.GetProduct("LIVRE-01", "fr");
        Product coffee = service.GetProduct("CAFE-01", "fr");
        Product hammer = service.GetProduct("MART-01", "fr");

        Assert.Equal("1 False", book.taxExceptionCP + " " + book.taxable);
        Assert.Equal("2 True", coffee.taxExceptionCP + " " + coffee.taxable);
        Assert.Equal("0 True", hammer.taxExceptionCP + " " + hammer.taxable);
    }

    [Fact]
    public void GetProductsMatchesActiveProductsByDescriptionOrNumberAndPages()
    {
        // An empty filter returns all seven active products sorted by code.
        string[] all = service.GetProducts("", 0, 0, "fr").Select(p => p.code).ToArray();

        Assert.Equal(new[] { "CAFE-01", "CHEM-01", "KIT-01", "LIVRE-01", "MART-01", "SOUS-KIT", "VIS-100" }, all);
        // Matching respects case: "Vis" finds only VIS-100 and "vis" only SOUS-KIT.
        Assert.Equal(new[] { "VIS-100" }, service.GetProducts("Vis", 0, 0, "fr").Select(p => p.code));
        Assert.Equal(new[] { "SOUS-KIT" }, service.GetProducts("vis", 0, 0, "fr").Select(p => p.code));
        // "KIT" is also found inside codes, giving both KIT-01 and SOUS-KIT.
        Assert.Equal(new[] { "KIT-01", "SOUS-KIT" }, service.GetProducts("KIT", 0, 0, "fr").Select(p => p.code));
        // A null filter with offset 2 and count 2 yields the third and fourth codes.
        Assert.Equal(new[] { "KIT-01", "LIVRE-01" }, service.GetProducts(null, 2, 2, "fr").Select(p => p.code));
    }

    [Fact]
    public void GetProductsByModifiedDateWidensTheDateByFiveMinutesAndPages()
    {
        // After the five-minute widening this cutoff takes CAFE-01, LIVRE-01 and MART-01; two
        // minutes later LIVRE-01 drops out, so its modification time lies between the two widened
        // cutoffs.
        DateTime since = new DateTime(2026, 5, 20, 10, 4, 0);

        Assert.Equal(new[] { "CAFE-01", "LIVRE-01", "MART-01" }, service.GetProductsByModifiedDate(since, 0, 0, "fr").Select(p => p.code));
        Assert.Equal(new[] { "LIVRE-01" }, service.GetProductsByModifiedDate(since, 1, 1, "fr").Select(p => p.code));
        Assert.Equal(new[] { "CAFE-01", "MART-01" }, service.GetProductsByModifiedDate(since.AddMinutes(2), 0, 0, "fr").Select(p => p.code));
        // DateTime.MinValue filters nothing, so the result equals the unfiltered list.
        Assert.Equal(service.GetProducts("", 0, 0, "fr").Select(p => p.code), service.GetProductsByModifiedDate(DateTime.MinValue, 0, 0, "fr").Select(p => p.code));
    }
}
