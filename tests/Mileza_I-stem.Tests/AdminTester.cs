/*
 * Tests for the admin pages, driven over HTTP through Nettleser. SomAdmin opens the admin login
 * page, posts the password and checks that the browser lands on adminside.aspx. Each test then
 * presses buttons with field values to add, list, search, update and delete rows. It reads the
 * GridView tables back as cell texts joined by spaces, so a row with id 21 and name Bodø reads as
 * "21 Bodø".
 */
namespace Mileza.Tests;

public class AdminTester
{
    static async Task<Nettleser> SomAdmin()
    {
        var b = new Nettleser();
        // The login page must be opened first, because Trykk posts back the hidden fields of the
        // current Side and posts to the current Adresse.
        await b.Åpne("adminlogginn.aspx");
        await b.Trykk("loginbtn", ("kodetxt", "ADMIN_PASSWORD_PLACEHOLDER"));
        // Adresse is the path of the final request after any redirects, so this checks that login
        // moved on to the admin page.
        Assert.Equal("adminside.aspx", b.Adresse);
        return b;
    }

    [Fact]
    public async Task Admin_logger_inn_bare_med_riktig_passord()
    {
        var b = new Nettleser();
        // Without a login, the admin page ends up on the login page.
        await b.Åpne("adminside.aspx");
        Assert.Equal("adminlogginn.aspx", b.Adresse);
        // A wrong password keeps the browser on the login page and shows an error text.
        await b.Trykk("loginbtn", ("kodetxt", "feil"));
        Assert.Equal("adminlogginn.aspx", b.Adresse);
        Assert.Contains("Feil passord", b.Side);

        // A fresh browser logs in with the right password, proving that only the right one gets
        // through.
        b = await SomAdmin();
        Assert.Contains("Adminside", b.Side);
    }

    [Fact]
    public async Task Admin_legger_til_lister_søker_endrer_og_sletter_kommuner()
    {
        var b = await SomAdmin();
        // Each press posts from the page the previous press returned, so the second add carries
        // that page's hidden fields.
        await b.Trykk("ButtonLeggTil", ("TextBoxLeggTilKommune", "Bodø"), ("TextBoxLeggTilKid", "21"));
        await b.Trykk("ButtonLeggTil", ("TextBoxLeggTilKommune", "Narvik"), ("TextBoxLeggTilKid", "22"));
        Assert.Contains("21 Bodø", b.Rader("GridView1"));
        Assert.Contains("22 Narvik", b.Rader("GridView1"));
        // The full listing must show rows that existed before the test as well as the two just
        // added.
        await b.Trykk("OversiktKommunerButton");
        Assert.Contains("1 Oslo", b.Rader("GridView1"));
        Assert.Contains("21 Bodø", b.Rader("GridView1"));
        Assert.Contains("22 Narvik", b.Rader("GridView1"));

        await b.Trykk("SøkKommuneButton", ("SøkKommuneTekst", "Narvik"));
        // An exact match on the whole list, the header row from the th cells plus one data row,
        // proves that the search filters out every other row.
        Assert.Equal(["Kid KommuneNavn", "22 Narvik"], b.Rader("GridView1"));

        // The rename is keyed on the old name, and the id 21 stays the same.
        await b.Trykk("OppdaterKommuneButton", ("KommuneGammelTextBox", "Bodø"), ("KommuneNyTextBox", "Tromsø"));
        Assert.Contains("21 Tromsø", b.Rader("GridView1"));
        await b.Trykk("ButtonSlettKommune", ("SlettKommuneTextBox", "Narvik"));
        Assert.Contains("21 Tromsø", b.Rader("GridView1"));
        Assert.DoesNotContain("22 Narvik", b.Rader("GridView1"));
        // A fresh listing confirms that the old name and the deleted row are gone from the stored
        // data, not only from the last result.
        await b.Trykk("OversiktKommunerButton");
        Assert.Contains("21 Tromsø", b.Rader("GridView1"));
        Assert.DoesNotContain("21 Bodø", b.Rader("GridView1"));
        Assert.DoesNotContain("22 Narvik", b.Rader("GridView1"));
    }

    [Fact]
    public async Task Admin_legger_til_lister_søker_endrer_og_sletter_partier()
    {
        var b = await SomAdmin();
        // Same flow as for municipalities, on GridView2 with ids 21 and 22.
        await b.Trykk("ButtonLeggTilParti", ("TextBoxLeggTilPartiNavn", "Rødt"), ("TextBoxLeggTilPid", "21"));
        await b.Trykk("ButtonLeggTilParti", ("TextBoxLeggTilPartiNavn", "Miljøpartiet"), ("TextBoxLeggTilPid", "22"));
        Assert.Contains("21 Rødt", b.Rader("GridView2"));
        Assert.Contains("22 Miljøpartiet", b.Rader("GridView2"));
        await b.Trykk("OversiktPartier");
        Assert.Contains("1 Arbeiderpartiet", b.Rader("GridView2"));
        Assert.Contains("21 Rødt", b.Rader("GridView2"));
        Assert.Contains("22 Miljøpartiet", b.Rader("GridView2"));

        await b.Trykk("SøkPartiButton", ("SøkPartiTekst", "Rødt"));
        // The header row here is "Pid PartiNavn", and the search must return exactly one row.
        Assert.Equal(["Pid PartiNavn", "21 Rødt"], b.Rader("GridView2"));

        await b.Trykk("OppdaterPartiButton", ("PartiGammelTextBox", "Rødt"), ("PartiNyTextBox", "Kystpartiet"));
        Assert.Contains("21 Kystpartiet", b.Rader("GridView2"));
        await b.Trykk("ButtonSlettParti", ("SlettPartiTextBox", "Miljøpartiet"));
        Assert.Contains("21 Kystpartiet", b.Rader("GridView2"));
        Assert.DoesNotContain("22 Miljøpartiet", b.Rader("GridView2"));
        // The full listing must show the new name and neither the old name nor the deleted party.
        await b.Trykk("OversiktPartier");
        Assert.Contains("21 Kystpartiet", b.Rader("GridView2"));
        Assert.DoesNotContain("21 Rødt", b.Rader("GridView2"));
        Assert.DoesNotContain("22 Miljøpartiet", b.Rader("GridView2"));
    }
}
