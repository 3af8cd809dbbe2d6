<%@ Page Language="C#" Inherits="MagicShopper.admin.shoppingCartItemDelete" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Delete cart items</title>
<script type="text/javascript">function confirmAction(message) { return confirm(message); }</script></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Delete cart items</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
Cart number: <asp:TextBox id="insertID_txt" runat="server" />
<asp:Button id="search_btn" runat="server" Text="Search" /><br />
<fieldset id="Fieldset1" runat="server">
<asp:DataGrid id="grid" runat="server" AllowPaging="true">
<Columns><asp:TemplateColumn><ItemTemplate> <asp:CheckBox id="delete_chb" runat="server" /> </ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<asp:Button id="delete_btn" runat="server" Text="Delete" />
</fieldset>
</form>
</body>
</html>
