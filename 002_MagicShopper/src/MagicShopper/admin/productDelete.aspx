<%@ Page Language="C#" Inherits="MagicShopper.productDelete" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Delete products</title>
<script type="text/javascript">function confirmAction(message) { return confirm(message); }</script></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Delete products</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
Category: <asp:DropDownList id="catList_ddl" runat="server" AutoPostBack="true" /><br />
Subcategory: <asp:DropDownList id="subCatList_ddl" runat="server" AutoPostBack="true" /><br />
<asp:DataGrid id="productList_dg" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:TemplateColumn HeaderText="Delete"><ItemTemplate> <asp:CheckBox id="delete_chb" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="prodId" HeaderText="Number" />
<asp:BoundColumn DataField="prodName" HeaderText="Name" />
<asp:BoundColumn DataField="prodPrice" HeaderText="Price" />
</Columns>
</asp:DataGrid>
<asp:Button id="delete_btn" runat="server" Text="Delete" />
</fieldset>
</form>
</body>
</html>
