<%@ Page Language="C#" Inherits="MagicShopper.admin.error" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Error</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Error</h2>
<fieldset id="FIELDSET1" runat="server"><asp:Label id="error_lbl" runat="server" /></fieldset>
</form>
</body>
</html>
