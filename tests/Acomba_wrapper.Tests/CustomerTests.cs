/*
 * Exercises the customer operations of the web service against the sample company: creation with
 * its warnings and refusals, reading a card, listing by name or modification time, and naming
 * disabled entities. Each test builds customers through NewCustomer, sends them with
 * CreateCustomer and reads them back through GetCustomer or the list calls, so customers created
 * here stay in the shared company data. Paging arguments throughout are an offset then a count,
 * and a count of 0 returns every remaining record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acomba_wrapper;
using Xunit;

public class CustomerTests
{
    /// <summary>
    /// xUnit makes a new instance of the class for every test, so each test has its own service
    /// object; only the company data behind it carries over between tests.
    /// </summary>
    private readonly AcombaWebService service = new AcombaWebService();

    /// <summary>
    /// Fills every plain field so a read-back can compare them all; the number is built into the
    /// label and the email, which lets the name filter find a customer by "client" plus its number.
    /// </summary>
    private static Customer NewCustomer(string number)
    {
        return new Customer
        {
            number = number, label = "Client " + number, contact = "Léa Roy", address = "7 rue du Moulin", city = "Lévis",
            postalCode = "G6V 1A1", province = "QC", isoCountry = "CA", email = number + "@client.example",
            phoneMain = "418-555-7000", fax = "418-555-7001", phoneMainExt = "3", phoneMainDesc = "Bureau",
            language = 1, taxCp = 1, comment = "Nouveau", showComment = true
        };
    }

    /// <summary>
    /// Reads one extra value returned by CreateCustomer; Single fails the test when the key is
    /// absent or appears more than once.
    /// </summary>
    private static string Info(AcombaResponse response, string key)
    {
        return response.extrasInfos.Single(e => e.key == key).value;
    }

    [Fact]
    public void CreateCustomerStoresItAndTheReadersFindIt()
    {
        Customer customer = NewCustomer("ZC-NEW");
        // These four reference numbers exist in the sample data, so each resolves to a description
        // on reading and no warning is raised.
        customer.territory = new Property("2", null);
        customer.project = new Property("P200", null);
        customer.paymentTerm = new Property("1", null);
        customer.salesman = new Property("2", null);

        AcombaResponse response = service.CreateCustomer(customer);

        Assert.Empty(response.warnings);
        Assert.Equal("ZC-NEW", Info(response, "number"));
        Assert.Equal("ZC-NEW", Info(response, "pknumber"));
        Customer read = service.GetCustomer("ZC-NEW");
        // The cp extra must equal the stored card's cp, tying the create response to the record
        // that GetCustomer reads.
        Assert.Equal(Info(response, "cp"), read.cp.ToString());
        Assert.True(read.unique > 605, "unique " + read.unique + " after the sample's 601 to 605");
        Assert.Equal(new[] { "Client ZC-NEW", "Léa Roy", "Lévis", "ZC-NEW@client.example", "418-555-7001", "3", "Bureau", "Nouveau" },
            new[] { read.label, read.contact, read.city, read.email, read.fax, read.phoneMainExt, read.phoneMainDesc, read.comment });
        Assert.Equal(1, read.taxCp);
        Assert.True(read.showComment);
        Assert.Equal("Québec", read.territory.description);
        Assert.Equal("Agrandissement entrepôt", read.project.description);
        Assert.Equal("Net 30 jours", read.paymentTerm.description);
        Assert.Equal("Marc Gagnon", read.salesman.description);
        // The name filter ignores case: lower-case "client zc-new" finds the label "Client
        // ZC-NEW".
        Assert.Contains(service.GetCustomers("client zc-new", 0, 0), c => c.number == "ZC-NEW");
        // DateTime.Now as the cutoff still finds the customer created a moment earlier, because
        // the service widens the date five minutes back.
        Assert.Contains(service.GetCustomersByModifiedTime(DateTime.Now, 0, 0), c => c.number == "ZC-NEW");
    }

    [Fact]
    public void CreateCustomerWarnsOfUnknownReferencesAndOfARebate()
    {
        Customer customer = NewCustomer("ZC-WARN");
        // None of these four references exists in the sample data, and territory and salesman are
        // not even numeric.
        customer.territory = new Property("nord", null);
        customer.project = new Property("P999", null);
        customer.paymentTerm = new Property("9", null);
        customer.salesman = new Property("x", null);
        customer.rebate = 0.1f;

        AcombaResponse response = service.CreateCustomer(customer);

        // The rebate gives a 102 warning with no extra info and comes first; each unknown
        // reference then gives a 101 warning naming its field, in field order.
        Assert.Equal(new[] { "102:", "101:territory", "101:project", "101:paymentTerm", "101:salesman" },
            response.warnings.Select(w => w.errorCode + ":" + w.extraInfo));
        Customer read = service.GetCustomer("ZC-WARN");
        // An unknown project or payment term is still stored by its number, while the non-numeric
        // territory is dropped and the 0.1 rebate is not kept, reading back as 0.
        Assert.Equal("P999", read.project.number);
        Assert.Equal("9", read.paymentTerm.number);
        Assert.Null(read.territory);
        Assert.Equal(0, read.rebate);

        // Numeric but unknown references still warn, three in all, yet territory and salesman are
        // stored as "9" with an empty description.
        Customer numbers = NewCustomer("ZC-WARN9");
        numbers.territory = new Property("9", null);
        numbers.paymentTerm = new Property("9", null);
        numbers.salesman = new Property("9", null);
        Assert.Equal(3, service.CreateCustomer(numbers).warnings.Count);
        Customer readNumbers = service.GetCustomer("ZC-WARN9");
        Assert.Equal(new[] { "9 ", "9 " }, new[] { readNumbers.territory, readNumbers.salesman }.Select(p => p.number + " " + p.description));
        Assert.Contains(service.GetCustomers("", 0, 0), c => c.number == "ZC-WARN9");
        // A customer created with warnings can still take an order, and the empty filter at the
        // line above lists it like any other.
        Order order = new Order { customer = new Customer { number = "ZC-WARN9" }, taxGroupCP = 1, salesmanNumber = -1,
            listItems = new List<TransactionItem> { new TransactionItem { product = new Product { code = "MART-01" }, label = "MART-01", quantity = 1, price = 25 } } };
        Assert.NotEmpty(service.SaveOrder(order));
    }

    [Fact]
    public void CreateCustomerRefusesAnExistingNumberAndAnUnknownTaxGroup()
    {
        // C001 already exists in the sample data, so a duplicate number is refused with an
        // exception rather than a warning.
        Exception existing = Assert.Throws<Exception>(() => service.CreateCustomer(NewCustomer("C001")));
        Assert.Equal("Un client existe déjà avec ce numéro", existing.Message);

        Customer customer = NewCustomer("ZC-TAX");
        // Tax group 42 does not exist; the refusal must leave no customer behind, which the null
        // read at the end checks.
        customer.taxCp = 42;
        Exception taxGroup = Assert.Throws<Exception>(() => service.CreateCustomer(customer));
        Assert.Equal("Création du client - le groupe de taxe est invalide.", taxGroup.Message);
        Assert.Null(service.GetCustomer("ZC-TAX"));
    }

    [Fact]
    public void GetCustomerReadsLabelsAndRebate()
    {
        // C001 carries every reference, so all four resolve to a number and description, and its
        // 0.15 rebate reads back as stored, unlike the rebate sent to CreateCustomer.
        Customer customer = service.GetCustomer("C001");

        Assert.Equal("Quincaillerie Dupont", customer.label);
        Assert.Equal(1, customer.taxCp);
        Assert.Equal(new[] { "1 Montréal", "P100 Rénovation bureau", "1 Net 30 jours", "1 Julie Tremblay" },
            new[] { customer.territory, customer.project, customer.paymentTerm, customer.salesman }.Select(p => p.number + " " + p.description));
        Assert.Equal(0.15f, customer.rebate);
        Assert.Null(customer.invoicedTo);
        // An unknown number gives null, not an exception.
        Assert.Null(service.GetCustomer("C404"));
    }

    [Fact]
    public void GetCustomerTakesTheControlCardTaxGroupAndTheInvoicedToCustomer()
    {
        // C002's tax group comes from the control card, and its invoiced-to customer is filled in
        // with C001's own label; C002 has no project, so that property is null.
        Customer customer = service.GetCustomer("C002");

        Assert.Equal(2, customer.taxCp);
        Assert.Equal("C001", customer.invoicedTo.number);
        Assert.Equal("Quincaillerie Dupont", customer.invoicedTo.label);
        Assert.Null(customer.project);
    }

    [Fact]
    public void GetCustomersListsActiveCustomersByNumberFilteredByWholeNameAndPaged()
    {
        // An empty filter lists the active customers only, so inactive C005 is absent, and numbers
        // come in ordinal order.
        List<string> all = service.GetCustomers("", 0, 0).Select(c => c.number).ToList();

        Assert.Equal(new[] { "C001", "C002", "C003", "C004" }, all.Take(4));
        Assert.DoesNotContain("C005", all);
        Assert.Equal(all.OrderBy(n => n, StringComparer.Ordinal), all);
        // A null filter behaves like an empty one, and offset 1 with count 2 returns the second
        // and third numbers.
        Assert.Equal(all.Skip(1).Take(2), service.GetCustomers(null, 1, 2).Select(c => c.number));
        // The filter matches the whole name regardless of case: "BOUTIQUE martin" finds C002,
        // while the word "Boutique" alone finds nothing.
        Assert.Equal(new[] { "C002" }, service.GetCustomers("BOUTIQUE martin", 0, 0).Select(c => c.number));
        Assert.Empty(service.GetCustomers("Boutique", 0, 0));
    }

    [Fact]
    public void GetCustomersByModifiedTimeWidensTheDateByFiveMinutesAndPages()
    {
        // After the five-minute widening, C002 to C004 fall after this cutoff, while C001 falls
        // before it and inactive C005 is never listed.
        List<string> since = service.GetCustomersByModifiedTime(new DateTime(2026, 4, 1, 8, 4, 0), 0, 0).Select(c => c.number).ToList();

        Assert.Equal(new[] { "C002", "C003", "C004" }, since.Take(3));
        Assert.DoesNotContain("C001", since);
        Assert.DoesNotContain("C005", since);
        // Offset 1 with count 1 picks the second modified customer, C003.
        Assert.Equal(new[] { "C003" }, service.GetCustomersByModifiedTime(new DateTime(2026, 4, 1, 8, 4, 0), 1, 1).Select(c => c.number));
        // A later cutoff drops C003, so its modification time lies before that widened bound.
        Assert.DoesNotContain("C003", service.GetCustomersByModifiedTime(new DateTime(2026, 11, 5, 8, 6, 0), 0, 0).Select(c => c.number));
        // DateTime.MinValue filters nothing out, so the result equals the unfiltered list, order
        // included.
        Assert.Equal(service.GetCustomers("", 0, 0).Select(c => c.number), service.GetCustomersByModifiedTime(DateTime.MinValue, 0, 0).Select(c => c.number));
    }

    [Fact]
    public void GetDisabledEntitiesNamesInactiveCustomersOrProductsModifiedSince()
    {
        // Cutoffs two minutes apart bracket C005's modification time: the earlier one names it,
        // the later one does not.
        Assert.Equal(new[] { "C005" }, service.GetDisabledEntities(new DateTime(2026, 4, 1, 8, 4, 0), "Client"));
        Assert.Empty(service.GetDisabledEntities(new DateTime(2026, 4, 1, 8, 6, 0), "Client"));
        // "Product" switches the search to inactive products, of which ANC-01 is the only one.
        Assert.Equal(new[] { "ANC-01" }, service.GetDisabledEntities(DateTime.MinValue, "Product"));
        Assert.Empty(service.GetDisabledEntities(new DateTime(2026, 6, 1), "Product"));
        // Any other entity name, such as "Fournisseur", yields null rather than an empty list.
        Assert.Null(service.GetDisabledEntities(DateTime.MinValue, "Fournisseur"));
    }
}
