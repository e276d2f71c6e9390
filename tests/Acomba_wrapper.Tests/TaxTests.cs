/*
 * Checks the tax reference data the service exposes: product groups with their tax exception, tax
 * groups and tax exceptions with their taxes, and the modified-date filters over them.
 * GetTaxConfigs returns the groups first and the exceptions after them in one list, so paging runs
 * across the boundary between the two kinds. Offset and count work as elsewhere, a count of 0
 * meaning no limit.
 */
using System;
using System.Linq;
using Acomba_wrapper;
using Xunit;

public class TaxTests
{
    private readonly AcombaWebService service = new AcombaWebService();

    [Fact]
    public void GetProductGroupsListsGroupsModifiedSinceAndGetProductGroupByCPReadsOne()
    {
        // Each group reads as cp, number, label and tax exception cp; group 30 is the only one
        // with an exception.
        Assert.Equal(new[] { "1 10 Quincaillerie 0", "2 20 Services 0", "3 30 Livres 1" },
            service.GetProductGroups(DateTime.MinValue, 0, 0).Select(g => g.cp + " " + g.number + " " + g.label + " " + g.taxExceptionCP));
        // The cutoff drops group 10, and offset 1 with count 5 leaves only group 30.
        Assert.Equal(new[] { 20, 30 }, service.GetProductGroups(new DateTime(2026, 5, 1), 0, 0).Select(g => g.number));
        Assert.Equal(new[] { 30 }, service.GetProductGroups(new DateTime(2026, 5, 1), 1, 5).Select(g => g.number));
        Assert.Equal("Services", service.GetProductGroupByCP(2).label);
        // An unknown cp gives null.
        Assert.Null(service.GetProductGroupByCP(9));
    }

    [Fact]
    public void GetTaxConfigsListsTaxGroupsThenTaxExceptionsWithTheirTaxes()
    {
        // Six configs come back: three tax groups, then three exceptions, so the fourth entry is
        // the first TaxException.
        var configs = service.GetTaxConfigs(0, 0);

        Assert.Equal(new[] { "ON", "QC", "QC-CUMUL", "Exempté de TVQ", "Taux réduit", "Écofrais" }, configs.Select(c => c.label));
        Assert.IsType<TaxException>(configs[3]);
        Tax[] quebec = configs[1].taxes.ToArray();
        // Rates are rounded to five places before comparing, since they are floating point and
        // 0.09975 would not otherwise compare exactly.
        Assert.Equal(new[] { "TPS 0.05 123456789RT0001", "TVQ 0.09975 1234567890TQ0001" },
            quebec.Select(t => t.name + " " + Math.Round(t.value, 5) + " " + t.taxNumber));
        Assert.Equal(new[] { false, false }, quebec.Select(t => t.taxable));
        // QC-CUMUL marks its first tax taxable, which QC does not.
        Assert.Equal(new[] { true, false }, configs[2].taxes.Select(t => t.taxable));
        Assert.Equal(new[] { 0.07, 0.085 }, configs[4].taxes.Select(t => Math.Round(t.value, 5)));
    }

    [Fact]
    public void GetTaxConfigsByModifiedDateFiltersAndPagesOverBothLists()
    {
        DateTime since = new DateTime(2026, 6, 1);

        // QC is the one config unchanged since the cutoff; paging then treats groups and
        // exceptions as one list, so offset 1 with count 2 crosses from QC-CUMUL into Taux réduit,
        // and offset 2 with count 0 returns the rest.
        Assert.Equal(new[] { "ON", "QC-CUMUL", "Taux réduit", "Écofrais" }, service.GetTaxConfigsByModifiedDate(since, 0, 0).Select(c => c.label));
        Assert.Equal(new[] { "QC-CUMUL", "Taux réduit" }, service.GetTaxConfigsByModifiedDate(since, 1, 2).Select(c => c.label));
        Assert.Equal(new[] { "Taux réduit", "Écofrais" }, service.GetTaxConfigsByModifiedDate(since, 2, 0).Select(c => c.label));
    }

    [Fact]
    public void GetTaxExceptionsListsTheExceptionsWithTheirTaxesPaged()
    {
        // Each exception carries its own tax list, which may hold one tax or two.
        Assert.Equal(new[] { "Exempté de TVQ: TVQ 0", "Taux réduit: TPS 0.07 TVQ 0.085", "Écofrais: TPS 0" },
            service.GetTaxExceptions(0, 0).Select(e => e.label + ":" + string.Concat(e.taxes.Select(t => " " + t.name + " " + Math.Round(t.value, 5)))));
        Assert.Equal(new[] { "Taux réduit" }, service.GetTaxExceptions(1, 1).Select(e => e.label));
    }
}
