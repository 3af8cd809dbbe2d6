<%@ Page Language="C#" Inherits="MagicShopper.admin.licenseerror" %>
<html>
<head><title>MagicShopper admin: Licence error</title></head>
<body>
<form id="form1" runat="server">
<h2>Licence error</h2>
The licence of this shop is not valid. <a href="enterlicense.aspx">Enter a licence</a>
</form>
</body>
</html>
