/*
 * Checks the vote chart on stemmestatus.aspx. Votes are cast through StemmeTester.Stem between two
 * chart readings. Other tests also store votes, so counts are compared as differences against the
 * reading taken before.
 */
namespace Mileza.Tests;

public class StatusTester
{
    [Fact]
    public async Task Status_for_alle_kommuner_viser_antall_og_prosent_per_parti()
    {
        var b = new Nettleser();
        await b.Åpne("stemmestatus.aspx");
        // A snapshot is taken first because earlier votes stay in the totals.
        var før = StemmeTester.Diagram(b);
        await StemmeTester.Stem("OSL1001", "Høyre");
        await StemmeTester.Stem("OSL1002", "Høyre");
        await StemmeTester.Stem("OSL1003", "Arbeiderpartiet");

        await b.Åpne("stemmestatus.aspx");
        var antall = StemmeTester.Diagram(b);
        // GetValueOrDefault covers a party that had no votes and so no row before.
        Assert.Equal(før.GetValueOrDefault("Høyre") + 2, antall["Høyre"]);
        Assert.Equal(før.GetValueOrDefault("Arbeiderpartiet") + 1, antall["Arbeiderpartiet"]);
        Assert.Equal(før.Values.Sum() + 3, antall.Values.Sum());

        await b.Trykk("Prosent", ("ListKommune", "2.2"));
        var prosent = StemmeTester.Diagram(b);
        Assert.Equal(antall.Keys.Order(), prosent.Keys.Order());
        // Expected percent is truncated to one decimal, e.g. 2 of 3 votes: 2*1000/3 = 666.67,
        // truncated to 666, divided by 10 gives 66.6, compared to 6 places.
        foreach (var (parti, stemmer) in antall)
            Assert.Equal(Math.Truncate(stemmer * 1000 / antall.Values.Sum()) / 10, prosent[parti], 6);
    }

    [Fact]
    public async Task Status_for_en_kommune_viser_bare_dens_stemmer()
    {
        // The exact dictionaries below expect the two BRG votes to be the only ones in Bergen,
        // with the OSL vote left out.
        await StemmeTester.Stem("BRG2001", "Senterpartiet");
        await StemmeTester.Stem("BRG2002", "Venstre");
        await StemmeTester.Stem("OSL1004", "Venstre");

        var b = new Nettleser();
        await b.Åpne("stemmestatus.aspx");
        await b.Trykk("Button1", ("ListKommune", b.Valg("Bergen")));
        Assert.Equal(new Dictionary<string, double> { ["Senterpartiet"] = 1, ["Venstre"] = 1 }, StemmeTester.Diagram(b));

        // One vote each out of two gives 50 percent per party.
        await b.Trykk("Prosent", ("ListKommune", b.Valg("Bergen")));
        Assert.Equal(new Dictionary<string, double> { ["Senterpartiet"] = 50, ["Venstre"] = 50 }, StemmeTester.Diagram(b));
    }
}
