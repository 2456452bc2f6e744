<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="harstemt.aspx.cs" Inherits="FenmeVan.harstemt" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Mileza I-stem - Takk</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Takk for din stemme!</h1>
        <p>Stemmen din er registrert.</p>
    </form>
</body>
</html>
