<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="stemher.aspx.cs" Inherits="FenmeVan.stemher" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mileza I-stem - Stem her</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Stem her</h1>
        <asp:DropDownList ID="ListParti" runat="server">
            <asp:ListItem>Velg parti</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="ButtonVote" runat="server" Text="Stem" OnClick="ButtonVote_Click" />
        <p><asp:Label ID="lbl" runat="server" /></p>
    </form>
</body>
</html>
