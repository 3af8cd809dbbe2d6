<%@ Page Language="C#" Inherits="MagicShopper.deleteCategory" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Delete categories</title>
<script type="text/javascript">function confirmAction(message) { return confirm(message); }</script></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Delete categories</h2>
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:TemplateColumn HeaderText="Delete"><ItemTemplate> <asp:CheckBox id="delete_chb" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="catId" HeaderText="Number" />
<asp:BoundColumn DataField="catName" HeaderText="Name" />
</Columns>
</asp:DataGrid>
<asp:DataGrid id="grdCategories" runat="server" />
<asp:Button id="delete_btn" runat="server" Text="Delete" />
</fieldset>
</form>
</body>
</html>
