<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="adminlogginn.aspx.cs" Inherits="FenmeVan.adminlogginn" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mileza I-stem - Admin</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Admin</h1>
        Passord: <asp:TextBox ID="kodetxt" runat="server" TextMode="Password" />
        <asp:Button ID="loginbtn" runat="server" Text="Logg inn" OnClick="loginbtn_Click" />
        <p><asp:Label ID="lblerror" runat="server" /></p>
    </form>
</body>
</html>
