/*
 * Voting tests, plus helpers that StatusTester shares. Stem logs in with a voter code and votes by
 * party name, checking the path from logginn.aspx through stemher.aspx to harstemt.aspx. Diagram
 * turns each Chart1 row into party and number. The label is everything before the last space, so
 * names with spaces stay whole, and a comma is read as a decimal point, so "33,3" becomes 33.3.
 * TrondheimStatus reads one municipality's counts so the tests can compare before and after.
 */
namespace Mileza.Tests;

public class StemmeTester
{
    // Logger inn med en velgerkode og stemmer på partiet med dette navnet
    public static async Task Stem(string kode, string parti)
    {
        var b = new Nettleser();
        await b.Åpne("logginn.aspx");
        await b.Trykk("loginbtn", ("kodetxt", kode));
        Assert.Equal("stemher.aspx", b.Adresse);
        // Valg finds the option value from its visible text, and that value is posted as
        // ListParti.
        await b.Trykk("ButtonVote", ("ListParti", b.Valg(parti)));
        Assert.Equal("harstemt.aspx", b.Adresse);
    }

    // Antall stemmer eller prosent per parti i diagrammet
    public static Dictionary<string, double> Diagram(Nettleser b) =>
        b.Rader("Chart1").ToDictionary(rad => rad[..rad.LastIndexOf(' ')], rad => double.Parse(rad[(rad.LastIndexOf(' ') + 1)..].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));

    static async Task<Dictionary<string, double>> TrondheimStatus()
    {
        var b = new Nettleser();
        await b.Åpne("stemmestatus.aspx");
        // Selecting the municipality and pressing Button1 narrows the chart to its votes.
        await b.Trykk("Button1", ("ListKommune", b.Valg("Trondheim")));
        return Diagram(b);
    }

    [Fact]
    public async Task Velger_stemmer_en_gang_og_stemmen_lagres_for_sin_kommune()
    {
        var før = await TrondheimStatus();
        var b = new Nettleser();
        await b.Åpne("logginn.aspx");
        await b.Trykk("loginbtn", ("kodetxt", "TRD3001"));
        Assert.Equal("stemher.aspx", b.Adresse);
        // Only the first five option texts are compared: the placeholder, then the parties in this
        // order.
        Assert.Equal(["Velg parti", "Arbeiderpartiet", "Høyre", "Senterpartiet", "Venstre"],
            System.Text.RegularExpressions.Regex.Matches(b.Side, "<option[^>]*>([^<]*)</option>").Select(m => m.Groups[1].Value).Take(5));

        await b.Trykk("ButtonVote", ("ListParti", b.Valg("Høyre")));
        Assert.Equal("harstemt.aspx", b.Adresse);
        Assert.Contains("Stemmen din er registrert", b.Side);
        // The count rises by exactly one for the chosen party.
        Assert.Equal(før.GetValueOrDefault("Høyre") + 1, (await TrondheimStatus())["Høyre"]);

        // A second login with the same code is refused once the vote is stored.
        await b.Åpne("logginn.aspx");
        await b.Trykk("loginbtn", ("kodetxt", "TRD3001"));
        Assert.Equal("logginn.aspx", b.Adresse);
        Assert.Contains("Feil kode eller du har stemt allerede", b.Side);
    }

    [Fact]
    public async Task Velger_uten_innlogging_ukjent_kode_eller_uten_parti_får_ikke_stemme()
    {
        var b = new Nettleser();
        await b.Åpne("stemher.aspx");
        Assert.Equal("logginn.aspx", b.Adresse);

        // Both an unknown and an empty code are refused with the same message as a code that has
        // already voted.
        foreach (var kode in new[] { "FINNESIKKE", "" })
        {
            await b.Trykk("loginbtn", ("kodetxt", kode));
            Assert.Equal("logginn.aspx", b.Adresse);
            Assert.Contains("Feil kode eller du har stemt allerede", b.Side);
        }

        var før = await TrondheimStatus();
        await b.Trykk("loginbtn", ("kodetxt", "TRD3002"));
        // Posting the placeholder text instead of a party value keeps the voter on the voting page
        // with a prompt.
        await b.Trykk("ButtonVote", ("ListParti", "Velg parti"));
        Assert.Equal("stemher.aspx", b.Adresse);
        Assert.Contains("<span id=\"lbl\">Velg parti</span>", b.Side);
        // No vote was counted.
        Assert.Equal(før, await TrondheimStatus());

        // The code still logs in, since no vote was stored for it.
        await b.Åpne("logginn.aspx");
        await b.Trykk("loginbtn", ("kodetxt", "TRD3002"));
        Assert.Equal("stemher.aspx", b.Adresse);
    }
}
