<%@ Page Language="C#" Inherits="MagicShopper.admin.productLimitReached" %>
<html>
<head><title>MagicShopper admin: Product limit reached</title></head>
<body>
<form id="form1" runat="server">
<h2>Product limit reached</h2>
<asp:TextBox id="message_lbl" runat="server" TextMode="MultiLine" ReadOnly="true" Text="Your licence allows no more products." /><br />
<asp:Button id="ok_btn" runat="server" Text="OK" />
</form>
</body>
</html>
