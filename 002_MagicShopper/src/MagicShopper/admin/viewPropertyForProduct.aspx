<%@ Page Language="C#" Inherits="MagicShopper.admin.viewPropertyForProduct" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Properties of a product</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Properties of a product</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="property_fs" runat="server">
Assigned: <asp:DropDownList id="assignedProperties_ddl" runat="server" AutoPostBack="true" />
<asp:Button id="delete_btn" runat="server" Text="Remove" /><br />
Values: <asp:ListBox id="elementAssigned_lb" runat="server" /><br />
Available: <asp:DropDownList id="propertyAllList_ddl" runat="server" AutoPostBack="true" />
<asp:Button id="PropertyAdd_btn" runat="server" Text="Add" /><br />
Values: <asp:ListBox id="value_lb" runat="server" /><br />
<asp:Button id="finish_btn" runat="server" Text="Finish" />
</fieldset>
</form>
</body>
</html>
