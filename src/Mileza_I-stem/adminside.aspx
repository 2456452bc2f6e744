<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="adminside.aspx.cs" Inherits="webapptest.Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mileza I-stem - Adminside</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Adminside</h1>
        <h2>Kommuner</h2>
        <p>Navn: <asp:TextBox ID="TextBoxLeggTilKommune" runat="server" /> Kid: <asp:TextBox ID="TextBoxLeggTilKid" runat="server" />
            <asp:Button ID="ButtonLeggTil" runat="server" Text="Legg til" OnClick="ButtonLeggTil_Click" /></p>
        <p>Navn: <asp:TextBox ID="SlettKommuneTextBox" runat="server" />
            <asp:Button ID="ButtonSlettKommune" runat="server" Text="Slett" OnClick="ButtonSlettKommune_Click" /></p>
        <p>Gammelt navn: <asp:TextBox ID="KommuneGammelTextBox" runat="server" /> Nytt navn: <asp:TextBox ID="KommuneNyTextBox" runat="server" />
            <asp:Button ID="OppdaterKommuneButton" runat="server" Text="Oppdater" OnClick="OppdaterKommuneButton_Click" /></p>
        <p>Navn: <asp:TextBox ID="SøkKommuneTekst" runat="server" />
            <asp:Button ID="SøkKommuneButton" runat="server" Text="Søk" OnClick="SøkKommuneButton_Click" />
            <asp:Button ID="OversiktKommunerButton" runat="server" Text="Oversikt" OnClick="GetAllKommuner_Click" /></p>
        <asp:GridView ID="GridView1" runat="server" />
        <h2>Partier</h2>
        <p>Navn: <asp:TextBox ID="TextBoxLeggTilPartiNavn" runat="server" /> Pid: <asp:TextBox ID="TextBoxLeggTilPid" runat="server" />
            <asp:Button ID="ButtonLeggTilParti" runat="server" Text="Legg til" OnClick="ButtonLeggTilParti_Click" /></p>
        <p>Navn: <asp:TextBox ID="SlettPartiTextBox" runat="server" />
            <asp:Button ID="ButtonSlettParti" runat="server" Text="Slett" OnClick="ButtonSlettParti_Click" /></p>
        <p>Gammelt navn: <asp:TextBox ID="PartiGammelTextBox" runat="server" /> Nytt navn: <asp:TextBox ID="PartiNyTextBox" runat="server" />
            <asp:Button ID="OppdaterPartiButton" runat="server" Text="Oppdater" OnClick="OppdaterPartiButton_Click" /></p>
        <p>Navn: <asp:TextBox ID="SøkPartiTekst" runat="server" />
            <asp:Button ID="SøkPartiButton" runat="server" Text="Søk" OnClick="SøkPartiButton_Click" />
            <asp:Button ID="OversiktPartier" runat="server" Text="Oversikt" OnClick="OversiktPartier_Click" /></p>
        <asp:GridView ID="GridView2" runat="server" />
    </form>
</body>
</html>
