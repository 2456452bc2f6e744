<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="stemmestatus.aspx.cs" Inherits="FenmeVan.stemmestatus" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mileza I-stem - Stemmestatus</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Stemmestatus</h1>
        <asp:DropDownList ID="ListKommune" runat="server">
            <asp:ListItem Value="2.2">Alle kommuner</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="Button1" runat="server" Text="Antall stemmer" OnClick="Button1_Click" />
        <asp:Button ID="Prosent" runat="server" Text="Prosent" OnClick="Prosent_Click" />
        <p><asp:Label ID="lbl" runat="server" /></p>
        <asp:Chart ID="Chart1" runat="server">
            <Series>
                <asp:Series Name="Series1" />
            </Series>
        </asp:Chart>
    </form>
</body>
</html>
