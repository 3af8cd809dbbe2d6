<%@ Page Language="C#" Inherits="MagicShopper.subCategoryDelete" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Delete subcategories</title>
<script type="text/javascript">function confirmAction(message) { return confirm(message); }</script></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Delete subcategories</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="Fieldset1" runat="server">
Category: <asp:DropDownList id="cat_ddl" runat="server" AutoPostBack="true" /><br />
<asp:DataGrid id="subCat_dg" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:TemplateColumn HeaderText="Delete"><ItemTemplate> <asp:CheckBox id="delete_chb" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="subCatId" HeaderText="Number" />
<asp:BoundColumn DataField="subCatName" HeaderText="Name" />
</Columns>
</asp:DataGrid>
<asp:Button id="delete2_btn" runat="server" Text="Delete" />
</fieldset>
</form>
</body>
</html>
