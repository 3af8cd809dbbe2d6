<%@ Page Language="C#" Inherits="MagicShopper.admin.logout" %>
<html>
<head><title>MagicShopper admin: Logout</title></head>
<body>
<form id="form1" runat="server">
<h2>Logout</h2>
</form>
</body>
</html>
