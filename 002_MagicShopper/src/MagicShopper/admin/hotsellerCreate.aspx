<%@ Page Language="C#" Inherits="MagicShopper.hotsellerCreate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: New hot seller</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>New hot seller</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
Category: <asp:DropDownList id="catList_ddl" runat="server" AutoPostBack="true" /><br />
Subcategory: <asp:DropDownList id="subCatList_ddl" runat="server" AutoPostBack="true" /><br />
Product: <asp:DropDownList id="productList_ddl" runat="server" AutoPostBack="true" />
<asp:Button id="add_btn" runat="server" Text="Add" /><br />
To add: <asp:ListBox id="hotsellerList_lb" runat="server" />
<asp:Button id="finish_btn" runat="server" Text="Finish" /><br />
Hot sellers: <asp:ListBox id="hotsellerOfficialList_lb" runat="server" />
</fieldset>
</form>
</body>
</html>
