<%@ Page Language="C#" Inherits="MagicShopper.admin.begin" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Welcome</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Welcome</h2>
<fieldset id="FIELDSET1" runat="server">Choose a task from the menu.</fieldset>
</form>
</body>
</html>
