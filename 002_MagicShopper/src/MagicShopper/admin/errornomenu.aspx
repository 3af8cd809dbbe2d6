<%@ Page Language="C#" Inherits="MagicShopper.admin.errornomenu" %>
<html>
<head><title>MagicShopper admin: Error</title></head>
<body>
<form id="form1" runat="server">
<h2>Error</h2>
<fieldset id="FIELDSET1" runat="server"><asp:Label id="error_lbl" runat="server" /><br />
<asp:Button id="home_btn" runat="server" Text="Home" /></fieldset>
</form>
</body>
</html>
