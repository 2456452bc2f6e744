// STAND-IN (stubs/) for SQL Server, som ikke finnes på disse maskinene: en liten TDS-tjener på 127.0.0.1:1433
// som snakker den delen av TDS som Monos System.Data.SqlClient bruker, og gir hver setning til SQLite
// (Microsoft.Data.Sqlite), som gjør det virkelige arbeidet. Svarene er det SQLite returnerte.
// Databasen ligger i minnet og bygges fra skjemaet (første argument) ved hver start: ingenting varer over en omstart.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

byte[] kollasjon = { 9, 4, 0xD0, 0, 0x34 };
var db = new SqliteConnection("Data Source=:memory:");
db.Open();
// ROUND(x, d, f) som i SQL Server: en tredje verdi som ikke er 0 kutter i stedet for å runde av
db.CreateFunction("ROUND", (double? x, int d, int f) => x == null ? null : (double?)(f == 0
    ? Math.Round((decimal)x, d, MidpointRounding.AwayFromZero)
    : Math.Truncate((decimal)x * (decimal)Math.Pow(10, d)) / (decimal)Math.Pow(10, d)));
// T-SQL som SQLite leser annerledes: IDENTITY blir SQLites egen radnøkkel
var skjema = Regex.Replace(File.ReadAllText(args[0]), @"INT IDENTITY\(\d+,\s*\d+\)", "INTEGER", RegexOptions.IgnoreCase);
new SqliteCommand(skjema, db).ExecuteNonQuery();

var lytter = new TcpListener(IPAddress.Loopback, 1433);
lytter.Start();
Console.WriteLine("SQL Server stand-in lytter på 127.0.0.1:1433");
while (true)
{
    var klient = lytter.AcceptTcpClient();
    new Thread(() => Betjen(klient)).Start();
}

void Betjen(TcpClient klient)
{
    using var strøm = klient.GetStream();
    try
    {
        while (true)
        {
            var (type, data) = Les(strøm);
            var w = new BinaryWriter(new MemoryStream());
            switch (type)
            {
                case 0x12: // PRELOGIN: VERSION, og ENCRYPTION = 2 (ikke støttet), så ingen TLS følger
                    w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2 });
                    break;
                // Any login is accepted without checking user or password, unlike SQL Server,
                // which rejects an unknown login.
                case 0x10: // LOGIN7: ENVCHANGE med SQL-kollasjonen, LOGINACK (TDS 7.4) og DONE
                    w.Write(new byte[] { 0xE3, 8, 0, 7, 5 }); w.Write(kollasjon); w.Write((byte)0);
                    w.Write((byte)0xAD); w.Write((ushort)22); w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 });
                    Tekst(w, "Mileza"); w.Write(new byte[] { 15, 0, 0, 0 });
                    Done(w, 0, 0);
                    break;
                case 0x01: // SQL-batch: ALL_HEADERS, så teksten
                    int lengde = BitConverter.ToInt32(data, 0);
                    Kjør(w, Encoding.Unicode.GetString(data, lengde, data.Length - lengde), new List<(string, object)>());
                    break;
                case 0x03: // RPC til sp_executesql: setningen, deklarasjonene, så hver verdi
                    var verdier = LesParametre(data);
                    Kjør(w, (string)verdier[0].Verdi, verdier.Skip(2));
                    break;
                default:
                    Done(w, 0, 0);
                    break;
            }
            Send(strøm, ((MemoryStream)w.BaseStream).ToArray());
        }
    }
    catch (IOException) { } // klienten lukket forbindelsen
}

(byte, byte[]) Les(Stream strøm)
{
    var data = new MemoryStream();
    var hode = new byte[8];
    do
    {
        strøm.ReadExactly(hode);
        var del = new byte[(hode[2] << 8 | hode[3]) - 8];
        strøm.ReadExactly(del);
        data.Write(del);
    } while ((hode[1] & 1) == 0);
    return (hode[0], data.ToArray());
}

void Send(Stream strøm, byte[] svar)
{
    int i = 0;
    byte nummer = 1;
    do
    {
        int lengde = Math.Min(4088, svar.Length - i);
        strøm.Write(new byte[] { 4, (byte)(i + lengde == svar.Length ? 1 : 0), (byte)((lengde + 8) >> 8), (byte)(lengde + 8), 0, 0, nummer++, 0 });
        strøm.Write(svar, i, lengde);
        i += lengde;
    } while (i < svar.Length);
}

List<(string Navn, object Verdi)> LesParametre(byte[] data)
{
    int p = BitConverter.ToInt32(data, 0);
    int navnLengde = BitConverter.ToUInt16(data, p);
    p += 2 + (navnLengde == 0xFFFF ? 2 : navnLengde * 2) + 2; // prosedyrens navn eller id, og flagg
    var verdier = new List<(string, object)>();
    while (p < data.Length)
    {
        string navn = Encoding.Unicode.GetString(data, p + 1, data[p] * 2);
        p += 1 + data[p] * 2 + 1; // navn og status
        byte type = data[p++];
        object verdi;
        // Only integer and Unicode text parameters are read here; any other type throws, where SQL
        // Server accepts it.
        if (type == 0x26) // INTN: største lengde, lengde, verdi
        {
            int l = data[p + 1];
            verdi = l == 0 ? DBNull.Value : l == 8 ? BitConverter.ToInt64(data, p + 2) : BitConverter.ToInt32(data, p + 2);
            p += 2 + l;
        }
        else if (type == 0xE7 || type == 0xEF) // NVARCHAR og NCHAR: største lengde, kollasjon, lengde, tekst
        {
            int l = BitConverter.ToUInt16(data, p + 7);
            verdi = l == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(data, p + 9, l);
            p += 9 + (l == 0xFFFF ? 0 : l);
        }
        else throw new NotSupportedException($"TDS-type 0x{type:X2}");
        verdier.Add((navn, verdi));
    }
    return verdier;
}

void Kjør(BinaryWriter w, string sql, IEnumerable<(string Navn, object Verdi)> parametre)
{
    lock (db)
    {
        using var cmd = new SqliteCommand(sql, db);
        foreach (var (navn, verdi) in parametre) cmd.Parameters.AddWithValue(navn, verdi);
        try
        {
            using var r = cmd.ExecuteReader();
            var rader = new List<object[]>();
            while (r.Read())
            {
                var rad = new object[r.FieldCount];
                r.GetValues(rad);
                rader.Add(rad);
            }
            // Kolonnetypen følger verdiene: tekst som NVARCHAR, desimaltall som FLTN(8), heltall som INTN(8)
            var typer = new byte[r.FieldCount];
            if (r.FieldCount > 0)
            {
                w.Write((byte)0x81); w.Write((ushort)r.FieldCount);
                for (int i = 0; i < r.FieldCount; i++)
                {
                    var kolonne = rader.Select(rad => rad[i]).Where(v => v is not DBNull).ToList();
                    typer[i] = kolonne.Count == 0 || kolonne.Any(v => v is string) ? (byte)0xE7 : kolonne.Any(v => v is double) ? (byte)0x6D : (byte)0x26;
                    w.Write(0); w.Write((ushort)1); w.Write(typer[i]);
                    if (typer[i] == 0xE7) { w.Write((ushort)8000); w.Write(kollasjon); }
                    else w.Write((byte)8);
                    Tekst(w, r.GetName(i));
                }
            }
            foreach (var rad in rader)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < rad.Length; i++)
                {
                    if (typer[i] == 0xE7)
                    {
                        var tekst = rad[i] is DBNull ? null : Encoding.Unicode.GetBytes(rad[i].ToString());
                        w.Write((ushort)(tekst?.Length ?? 0xFFFF));
                        w.Write(tekst ?? new byte[0]);
                    }
                    else if (rad[i] is DBNull) w.Write((byte)0);
                    else if (typer[i] == 0x6D) { w.Write((byte)8); w.Write(Convert.ToDouble(rad[i])); }
                    else { w.Write((byte)8); w.Write(Convert.ToInt64(rad[i])); }
                }
            }
            Done(w, 0x10, r.FieldCount > 0 ? rader.Count : Math.Max(0, r.RecordsAffected));
        }
        catch (SqliteException e) // som en feil fra SQL Server: siden får en SqlException
        {
            var melding = Encoding.Unicode.GetBytes(e.Message);
            w.Write((byte)0xAA); w.Write((ushort)(14 + melding.Length)); w.Write(50000); w.Write((byte)1); w.Write((byte)16);
            w.Write((ushort)(melding.Length / 2)); w.Write(melding); Tekst(w, ""); Tekst(w, ""); w.Write(1);
            Done(w, 2, 0);
        }
    }
}

void Tekst(BinaryWriter w, string tekst)
{
    w.Write((byte)tekst.Length);
    w.Write(Encoding.Unicode.GetBytes(tekst));
}

void Done(BinaryWriter w, ushort status, long antall)
{
    w.Write((byte)0xFD); w.Write(status); w.Write((ushort)0); w.Write(antall);
}
