<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="logginn.aspx.cs" Inherits="FenmeVan.logginn" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mileza I-stem - Logg inn</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Logg inn for å stemme</h1>
        Velgerkode: <asp:TextBox ID="kodetxt" runat="server" />
        <asp:Button ID="loginbtn" runat="server" Text="Logg inn" OnClick="loginbtn_Click" />
        <p><asp:Label ID="lblerror" runat="server" /></p>
    </form>
</body>
</html>
