<%@ Page Language="C#" Inherits="MagicShopper.errornomenu" %>
<html>
<head><title>MagicShopper: Error</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /></head>
<body>
<h2>Error</h2>
<asp:Label id="error_lbl" runat="server" />
<p><a href="hotsellerdefault.aspx">Home</a></p>
</body>
</html>
