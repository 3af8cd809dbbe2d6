<%@ Page Language="C#" Inherits="MagicShopper.admin.about" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: About</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>About</h2>
<fieldset id="FIELDSET1" runat="server">MagicShopper: a shop and its administration.</fieldset>
</form>
</body>
</html>
