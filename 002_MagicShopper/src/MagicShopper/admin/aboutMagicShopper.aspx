<%@ Page Language="C#" Inherits="MagicShopper.admin.aboutMagicShopper" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: About MagicShopper</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>About MagicShopper</h2>
<fieldset id="FIELDSET1" runat="server">MagicShopper runs the storefront, the catalogue, orders and reports of a shop.</fieldset>
</form>
</body>
</html>
