<%@ Page Language="C#" Inherits="MagicShopper.propertyCreate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: New property</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>New property</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="Fieldset1" runat="server">
Name: <asp:TextBox id="propertyName_txt" runat="server" /> <asp:Button id="create_btn" runat="server" Text="Create" /><br />
Value: <asp:TextBox id="propValue_txt" runat="server" /> <asp:Button id="property_btn" runat="server" Text="Add value" /><br />
<asp:ListBox id="property_lb" runat="server" /><br />
<asp:Button id="finish" runat="server" Text="Finish" /><br />
Existing properties: <asp:DropDownList id="property_ddl" runat="server" AutoPostBack="true" /><br />
<asp:ListBox id="values_lb" runat="server" />
</fieldset>
</form>
</body>
</html>
