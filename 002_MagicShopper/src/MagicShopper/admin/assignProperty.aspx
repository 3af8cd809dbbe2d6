<%@ Page Language="C#" Inherits="MagicShopper.admin.assignProperty" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Assign properties</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Assign properties</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="property_fs" runat="server">
Property: <asp:DropDownList id="propertyList_ddl" runat="server" AutoPostBack="true" /><br />
Values: <asp:ListBox id="value_lb" runat="server" /><br />
<asp:Button id="PropertyAdd_btn" runat="server" Text="Add" /><br />
Chosen: <asp:ListBox id="selected_lb" runat="server" />
<asp:Button id="delete_btn" runat="server" Text="Remove" /><br />
<asp:Button id="finish_btn" runat="server" Text="Finish" />
</fieldset>
</form>
</body>
</html>
