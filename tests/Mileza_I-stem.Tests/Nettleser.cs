using System.Net;
using System.Text.RegularExpressions;

// Stemmetestene leser tall som andre tester endrer: ingen tester kjører samtidig
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mileza.Tests;

// Som en nettleser: henter en side, og poster skjemaet tilbake med de skjulte feltene, feltene og knappen som trykkes
public class Nettleser
{
    readonly HttpClient klient = new() { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    public string Side { get; private set; } = "";
    public string Adresse { get; private set; } = "";

    public async Task Åpne(string side) => await Les(await klient.GetAsync(side));

    public async Task Trykk(string knapp, params (string Navn, string Verdi)[] felt)
    {
        // Only hidden inputs written as type, name, id, value in that order are picked up; they
        // carry the page state the server needs on postback. Other fields are sent only when
        // passed in.
        var skjema = Regex.Matches(Side, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        foreach (var (navn, verdi) in felt) skjema[navn] = verdi;
        // The button is posted under its own name, which is how WebForms knows which Click handler
        // to raise.
        skjema[knapp] = knapp;
        await Les(await klient.PostAsync(Adresse, new FormUrlEncodedContent(skjema)));
    }

    async Task Les(HttpResponseMessage svar)
    {
        // Decoding here lets tests compare plain text such as "Bodø".
        Side = WebUtility.HtmlDecode(await svar.Content.ReadAsStringAsync());
        Adresse = svar.RequestMessage!.RequestUri!.AbsolutePath.TrimStart('/');
        Assert.True(svar.IsSuccessStatusCode, Side);
    }

    // Radene i tabellen med denne id-en (GridView eller diagrammet), hver som cellene skilt med mellomrom
    public List<string> Rader(string id) =>
        Regex.Matches(Regex.Match(Side, $"<table[^>]*id=\"{id}\".*?</table>", RegexOptions.Singleline).Value, "<tr>(.*?)</tr>", RegexOptions.Singleline)
            .Select(rad => string.Join(" ", Regex.Matches(rad.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>").Select(celle => celle.Groups[1].Value.Trim())))
            .ToList();

    // Verdien til valget med denne teksten i en nedtrekksliste
    public string Valg(string tekst) => Regex.Match(Side, $"<option[^>]*value=\"([^\"]*)\">{tekst}</option>").Groups[1].Value;
}
