<%@ Page Language="C#" Inherits="MagicShopper.admin.customerList" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Customer list</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Customer list</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:Button id="export_btn" runat="server" Text="Export to Excel" />
<asp:DataGrid id="grid_dg" runat="server" />
</form>
</body>
</html>
