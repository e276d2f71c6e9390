/*
 * Checks how the service saves orders and invoices and reads orders back, comparing its results
 * with the stored transaction cards. Transactions are built by NewTransaction from Item and
 * GroupItem lines, saved through SaveOrder, CreateInvoice or OrderToInvoice, and then inspected
 * through GetOrders or directly with Card, which opens the engine through Global, looks the card
 * up by type and number and closes it again. TaxLines reduces a card to its tax lines so that tax
 * totals compare as short strings. The TPS and TVQ totals asserted below work out as 5% and 9.975%
 * of the taxable amounts unless a test changes the rates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AcoSDK;
using Acomba_wrapper;
using Xunit;

public class OrderTests
{
    /// <summary>
    /// Each test gets a fresh instance and so its own service; orders saved by one test stay in the
    /// shared company data.
    /// </summary>
    private readonly AcombaWebService service = new AcombaWebService();

    /// <summary>
    /// A product line priced by the caller; it is always taxable, and taxExceptionCp stays 0 unless
    /// a test passes one.
    /// </summary>
    private static TransactionItem Item(string code, double quantity, double price, int taxExceptionCp = 0)
    {
        return new TransactionItem { product = new Product { code = code }, label = code, quantity = quantity, price = price, taxable = true, taxExceptionCp = taxExceptionCp };
    }

    /// <summary>
    /// A line without a product, posted to a product group by number; the label is the only text it
    /// carries.
    /// </summary>
    private static TransactionItem GroupItem(int group, string label, double quantity, double price)
    {
        return new TransactionItem { productGroupNumber = group, label = label, quantity = quantity, price = price, taxable = true };
    }

    /// <summary>
    /// Every transaction shares one date, description and reference, so only customer, tax group
    /// and lines vary between tests; the generic form builds both Order and Invoice.
    /// </summary>
    private static T NewTransaction<T>(string customer, int taxGroup, params TransactionItem[] items) where T : Transaction, new()
    {
        return new T
        {
            customer = new Customer { number = customer }, taxGroupCP = taxGroup, salesmanNumber = -1, listItems = items.ToList(),
            dateTransaction = new DateTime(2026, 12, 10), descriptionTransaction = "Commande test", referenceNumber = "T-1"
        };
    }

    /// <summary>
    /// The stored card of a transaction, read through the engine that Global opens.
    /// </summary>
    private static InvoicingClass Card(InvoicingType type, string number)
    {
        Global.Login();
        try
        {
            InvoicingClass card = new InvoicingClass();
            card.BlankKey();
            card.Key_InInvoiceType = type;
            card.Key_InInvoiceNumber = number;
            // The lookup must return 0; any other code fails the test here rather than in a later
            // getter, and callers read the card's values after Logout has run.
            Assert.Equal(0, card.FindKey(1, true));
            return card;
        }
        finally
        {
            Global.Logout();
        }
    }

    private static string[] TaxLines(ITransaction card)
    {
        // Line indices run from 1 to TANumLines, and each tax line becomes line number, tax name
        // and total, for example "991 TPS 5".
        return Enumerable.Range(1, card.TANumLines).Where(i => card.get_ILType(i) == InvoicingLineType.IL_Tax)
            .Select(i => card.get_ILLineNumber(i) + " " + card.get_ILProductNumber(i) + " " + card.get_ILTotalAmount(i)).ToArray();
    }

    private Order ReadOrder(string number)
    {
        // Single fails unless exactly one order comes back for the number.
        return service.GetOrders(new List<string> { number }, "fr").Single();
    }

    [Fact]
    public void SaveOrderCreatesAnOrderNumberedByTheEngine()
    {
        // One product line and one product-group line with a transport fee; the engine assigns the
        // number, which must follow the sample orders up to 1003.
        Order order = NewTransaction<Order>("C001", 1, Item("MART-01", 2, 25), GroupItem(20, "Pose", 1, 50));
        order.transportFee = 12.5;

        string number = service.SaveOrder(order);

        Assert.True(int.Parse(number) > 1003);
        Order read = ReadOrder(number);
        Assert.Equal("C001", read.customer.number);
        // A group line has no product, so its code shows as empty.
        Assert.Equal(new[] { "MART-01 MART-01 2 25", " Pose 1 50" },
            read.listItems.Select(i => (i.product == null ? "" : i.product.code) + " " + i.label + " " + i.quantity + " " + i.price));
        Assert.Equal(12.5, read.transportFee);
    }

    [Fact]
    public void SaveOrderRecordsTheProductItemWhoseSpecsAllMatch()
    {
        TransactionItem shirt = Item("CHEM-01", 1, 20);
        shirt.product.specs = new List<string> { "ROUGE", "M" };

        // CHEM-01 sent with specs ROUGE and M is recorded on product item 1, the item whose specs
        // all match.
        Assert.Equal(1, Card(InvoicingType.ITp_Order, service.SaveOrder(NewTransaction<Order>("C001", 1, shirt))).get_ILProductItemCP(1));
    }

    [Fact]
    public void SaveOrderWritesTheRebateTheTransportLineAndTheTaxTotals()
    {
        // Worked totals: 100 less the 0.1 rebate gives 90 each, 180 for the line; with the 50
        // group line and the 20 transport line the base is 250, so TPS is 12.5, TVQ is 24.9375
        // rounded to 24.94, and the total is 250 + 12.5 + 24.94 = 287.44.
        TransactionItem hammer = Item("MART-01", 2, 100);
        hammer.rebate = 0.1f;
        Order order = NewTransaction<Order>("C001", 1, hammer, GroupItem(20, "Pose", 1, 50));
        order.transportFee = 20;

        InvoicingClass card = Card(InvoicingType.ITp_Order, service.SaveOrder(order));

        // The line keeps the price 100 beside the selling price 90, the 0.1 rebate reads back as
        // 1000, and as an order line it has ordered quantity 2 with invoiced quantity 0.
        Assert.Equal("90 100 1000 2 0", Math.Round(card.get_ILSellingPrice(1), 2) + " " + card.get_ILPriceBeforeDiscount(1) + " "
            + card.get_ILDiscountPercent(1) + " " + card.get_ILOrderedQty(1) + " " + card.get_ILInvoicedQty(1));
        // The transport fee becomes a shipping line numbered 991, which pushes the tax lines to
        // 992 and 993.
        Assert.Equal("991 20", card.get_ILLineNumber(3) + " " + card.get_ILTotalAmount(3));
        Assert.Equal(InvoicingLineType.IL_Shipping, card.get_ILType(3));
        Assert.Equal(new[] { "992 TPS 12.5", "993 TVQ 24.94" }, TaxLines(card));
        Assert.Equal(287.44, card.InTransactionTotal);
    }

    [Fact]
    public void SaveOrderComputesATaxableTaxOnTheAmountWithTheTaxBeforeIt()
    {
        // For C003 with tax group 3, TPS is 5 on 100, and TVQ is taken on 105, the amount plus
        // TPS: 9.975% × 105 = 10.47375, rounded to 10.47.
        InvoicingClass card = Card(InvoicingType.ITp_Order, service.SaveOrder(NewTransaction<Order>("C003", 3, Item("MART-01", 1, 100))));

        Assert.Equal(new[] { "991 TPS 5", "992 TVQ 10.47" }, TaxLines(card));
    }

    [Fact]
    public void SaveOrderAppliesTaxExceptionsExemptionsFixedAmountsAndTheZeroRateLine()
    {
        // A group line marked not taxable; its two tax line rates read back as 0.
        TransactionItem exempt = GroupItem(20, "Service exempté", 1, 50);
        exempt.taxable = false;
        InvoicingClass card = Card(InvoicingType.ITp_Order, service.SaveOrder(NewTransaction<Order>("C001", 1,
            Item("MART-01", 1, 100, 2), Item("MART-01", 1, 100, 3), exempt)));

        Assert.Equal(new[] { "991 TPS 8.5", "992 TVQ 18.62" }, TaxLines(card));
        Assert.Equal("2 2 0 0", card.get_ILTaxLineRate(1, 1) + " " + card.get_ILTaxLineRate(1, 2) + " "
            + card.get_ILTaxLineRate(3, 1) + " " + card.get_ILTaxLineRate(3, 2));

        // C004 is an exempted customer: the exception line still gives TPS 7 on 100, but its TVQ
        // is 0.
        InvoicingClass exemptedCustomer = Card(InvoicingType.ITp_Order, service.SaveOrder(NewTransaction<Order>("C004", 1, Item("MART-01", 1, 100, 2))));
        Assert.Equal(new[] { "991 TPS 7", "992 TVQ 0" }, TaxLines(exemptedCustomer));

        // Exception 99 does not exist, so that line takes the group rates: TPS 5 on 100 plus 7% of
        // 200 gives 19, and TVQ 9.975 plus 8.5% of 200 gives 26.975, rounded to 26.98.
        InvoicingClass unreadable = Card(InvoicingType.ITp_Order, service.SaveOrder(NewTransaction<Order>("C001", 1, Item("MART-01", 1, 100, 99), Item("MART-01", 1, 200, 2))));
        Assert.Equal(new[] { "991 TPS 19", "992 TVQ 26.98" }, TaxLines(unreadable));
    }

    [Fact]
    public void SaveOrderRewritesAnExistingOrderAndSavesAnUnknownNumberAsNew()
    {
        // Three items are saved first; the same number is then sent with one item, and SaveOrder
        // must return that number with the card now holding only the new line.
        string number = service.SaveOrder(NewTransaction<Order>("C001", 1, Item("VIS-100", 1, 12.5), Item("MART-01", 1, 25), Item("KIT-01", 1, 60)));
        Order update = NewTransaction<Order>("C001", 1, Item("CAFE-01", 3, 14));
        update.number = number;

        Assert.Equal(number, service.SaveOrder(update));
        Order read = ReadOrder(number);
        Assert.Equal(new[] { "CAFE-01 3" }, read.listItems.Select(i => i.product.code + " " + i.quantity));
        // The card has 3 lines in all; had the three earlier items stayed beside the new one, it
        // would hold at least 4.
        Assert.Equal(3, Card(InvoicingType.ITp_Order, number).TANumLines);

        Order unknown = NewTransaction<Order>("C001", 1, Item("VIS-100", 1, 12.5));
        // 7777 is not an existing order, so the order is saved under a new engine number and
        // nothing is stored as 7777.
        unknown.number = "7777";
        string saved = service.SaveOrder(unknown);
        Assert.NotEqual("7777", saved);
        Assert.Equal("VIS-100", ReadOrder(saved).listItems.Single().product.code);
        Assert.Empty(service.GetOrders(new List<string> { "7777" }, "fr"));
    }

    [Fact]
    public void SaveOrderRefusesWhatTheEngineCannotTake()
    {
        Order salesman = NewTransaction<Order>("C001", 1, Item("MART-01", 1, 25));
        salesman.salesmanNumber = 9;
        // Each case breaks one input: unknown customer, a tax group other than the customer's,
        // unknown product, a group without a sale account, group 0, unknown salesman; the
        // exception message must match exactly, both language halves included.
        var faults = new Dictionary<string, Order>
        {
            { "Le client C404 n'existe pas.", NewTransaction<Order>("C404", 1, Item("MART-01", 1, 25)) },
            { "Le code de taxe dans la tâche(2) n'est pas le même que celui du client 1", NewTransaction<Order>("C001", 2, Item("MART-01", 1, 25)) },
            { "Le produit  n'existe pas", NewTransaction<Order>("C001", 1, Item("INCONNU", 1, 25)) },
            { "Le groupe de produit #30 n'a pas de compte de vente valide.<br/>Product group #30 has no sale account set.", NewTransaction<Order>("C001", 1, GroupItem(30, "Livres", 1, 25)) },
            { "Numéro de groupe de produits par défaut de progression invalide<br/>Invalid progression default product group number", NewTransaction<Order>("C001", 1, GroupItem(0, "Divers", 1, 25)) },
            { "Vendeur #9 non trouvé", salesman }
        };

        // The loop stops at the first case that does not throw the expected message.
        foreach (var fault in faults)
            Assert.Equal(fault.Key, Assert.Throws<Exception>(() => service.SaveOrder(fault.Value)).Message);
    }

    [Fact]
    public void CreateInvoiceInvoicesTheQuantitiesAfterTheProjectPostingLine()
    {
        string number = service.CreateInvoice(NewTransaction<Invoice>("C001", 1, Item("MART-01", 2, 25)));

        InvoicingClass card = Card(InvoicingType.ITp_Min, number);
        Assert.Equal(InvoicingLineType.IL_Posting, card.get_ILType(1));
        Assert.Equal("P100 1", card.get_ILProjectNumber(1) + " " + card.get_ILProjectCP(1));
        Assert.Equal("1 MART-01 2 2", card.get_ILLineNumber(2) + " " + card.get_ILProductNumber(2) + " " + card.get_ILOrderedQty(2) + " " + card.get_ILInvoicedQty(2));
        Assert.Equal(new[] { "991 TPS 2.5", "992 TVQ 4.99" }, TaxLines(card));

        Invoice withTransport = NewTransaction<Invoice>("C003", 3, Item("MART-01", 2, 25));
        withTransport.transportFee = 7.25;
        InvoicingClass noProject = Card(InvoicingType.ITp_Min, service.CreateInvoice(withTransport));
        Assert.Equal("1 MART-01 2", noProject.get_ILLineNumber(1) + " " + noProject.get_ILProductNumber(1) + " " + noProject.get_ILInvoicedQty(1));
        // The same invoice saved again, as the retry on an expired subscription does, holds its own item only.
        Assert.Equal(noProject.TANumLines, Card(InvoicingType.ITp_Min, service.CreateInvoice(withTransport)).TANumLines);
    }

    [Fact]
    public void GetOrdersReadsTheOrdersFoundWithTheirLinesAndTransportFee()
    {
        // Results follow the requested order, and the unknown 9999 is left out instead of failing
        // the call.
        List<Order> orders = service.GetOrders(new List<string> { "1002", "1001", "9999" }, "fr");

        Assert.Equal(new[] { "1002", "1001" }, orders.Select(o => o.number));
        // Because of that order, index 1 holds order 1001.
        Order first = orders[1];
        Assert.Equal(new[] { "VIS-100 10 12.5 True", "MART-01 1 25 True" },
            first.listItems.Select(i => i.product.code + " " + i.quantity + " " + i.price + " " + i.taxable));
        Assert.Equal(15, first.transportFee);
        // The customer arrives with the label and address of its card, while the order's shipping
        // name sits apart in shippingInfo.
        Assert.Equal("Quincaillerie Dupont 12 rue Principale", first.customer.label + " " + first.customer.address);
        Assert.Equal("Chantier Dupont", first.shippingInfo.name);
        // Order 1002 holds a single group-20 line that is not taxable.
        TransactionItem service2 = orders[0].listItems.Single();
        Assert.Equal("20 Installation 2 40 False", service2.productGroupNumber + " " + service2.label + " " + service2.quantity + " " + service2.price + " " + service2.taxable);
        Assert.Equal(10, orders[0].transportFee);
    }

    [Fact]
    public void GetOrdersGivesTheShippingAddressAsCustomerAddressWhenInvoicedToAnother()
    {
        // Tax group 0 is accepted here for C002, whereas group 2 for C001 is refused among the
        // faults; C002 is invoiced to C001, so the customer keeps C002's number with the shipping
        // address, and invoicedTo names C001.
        Order order = ReadOrder(service.SaveOrder(NewTransaction<Order>("C002", 0, Item("MART-01", 1, 25))));

        Assert.Equal("C002 8 avenue du Lac Québec", order.customer.number + " " + order.customer.address + " " + order.customer.city);
        Assert.Equal("C001", order.customer.invoicedTo.number);
        Assert.Null(order.shippingInfo);
    }

    [Fact]
    public void GetOrdersByDateRangeReadsTheOrdersWithinBothBounds()
    {
        // Only orders dated within both bounds come back, in date order; moving the start later
        // drops 1001.
        Assert.Equal(new[] { "1001", "1002" }, service.GetOrdersByDateRange(new DateTime(2026, 10, 1), new DateTime(2026, 11, 20), "fr").Select(o => o.number));
        Assert.Equal(new[] { "1002" }, service.GetOrdersByDateRange(new DateTime(2026, 11, 3), new DateTime(2026, 11, 30), "fr").Select(o => o.number));
    }

    [Fact]
    public void OrderToInvoiceInvoicesTheOrderAndCarriesItsDepositOver()
    {
        // Only number and tax group are given; lines, customer and transport come from stored
        // order 1001.
        string number = service.OrderToInvoice(new Order { number = "1001", taxGroupCP = 1 });

        InvoicingClass invoice = Card(InvoicingType.ITp_Min, number);
        Order order = ReadOrder("1001");
        // The invoice links back to the order both by cp and by number.
        Assert.Equal(order.cp + " 1001", invoice.InOrderCP + " " + invoice.InAssociatedOrder);
        // The VIS-100 line is invoiced in full, 10 of 10 at 12.5; with 25 for the hammer and 15
        // transport the base is 165, giving TPS 8.25, TVQ 16.45875 rounded to 16.46, and a total
        // of 189.71.
        Assert.Equal("10 10 12.5", invoice.get_ILOrderedQty(1) + " " + invoice.get_ILInvoicedQty(1) + " " + invoice.get_ILSellingPrice(1));
        Assert.Equal(new[] { "992 TPS 8.25", "993 TVQ 16.46" }, TaxLines(invoice));
        Assert.Equal(2320, invoice.get_ILCharterCP(5));
        Assert.Equal(189.71, invoice.InTransactionTotal);
        // The order's deposit is read through the payment card; GetDepositBalance must return 0
        // and leave 500 − 189.71 = 310.29 after the invoice takes its share.
        Global.Login();
        CustomerPaymentClass payment = new CustomerPaymentClass();
        int found = payment.GetDepositBalance(order.cp);
        Global.Logout();
        Assert.Equal(0, found);
        Assert.Equal(500 - 189.71, payment.Var_BalanceAmount, 2);

        // Order 1003 has no deposit: the result joins the invoice number and the engine's message
        // with '|', and the invoice is still created and linked to 1003.
        string[] withoutDeposit = service.OrderToInvoice(new Order { number = "1003", taxGroupCP = 1 }).Split('|');
        Assert.Equal("Fiche introuvable", withoutDeposit[1]);
        Assert.Equal("1003", Card(InvoicingType.ITp_Min, withoutDeposit[0]).InAssociatedOrder);
    }
}
