<%@ Page Language="C#" Inherits="MagicShopper.SubCategoryCreate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: New subcategory</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>New subcategory</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
Category: <asp:DropDownList id="list_ddl" runat="server" />
<asp:DropDownList id="list_dll" runat="server" Visible="false" /><br />
Name: <asp:TextBox id="subCatName_txt" runat="server" /><br />
<asp:Button id="create_btn" runat="server" Text="Create" />
</fieldset>
</form>
</body>
</html>
