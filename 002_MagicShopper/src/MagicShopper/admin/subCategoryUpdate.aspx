<%@ Page Language="C#" Inherits="MagicShopper.subCategoryUpdate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Edit subcategories</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Edit subcategories</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="Fieldset1" runat="server">
<asp:Label id="message_lbl" runat="server" ForeColor="Red" /><br />
Category: <asp:DropDownList id="list_ddl" runat="server" AutoPostBack="true" /><br />
Subcategory: <asp:DropDownList id="subCatList_ddl" runat="server" AutoPostBack="true" /><br />
Number: <asp:TextBox id="subCatId_txt" runat="server" />
<asp:Button id="load_btn" runat="server" Text="Load" />
<asp:Button id="reset_btn" runat="server" Text="Reset" /><br />
Name: <asp:TextBox id="newSubCatName_txt" runat="server" /><br />
Suspended: <asp:CheckBox id="suspended_chb" runat="server" /><br />
<asp:Button id="update_btn" runat="server" Text="Update" />
</fieldset>
</form>
</body>
</html>
