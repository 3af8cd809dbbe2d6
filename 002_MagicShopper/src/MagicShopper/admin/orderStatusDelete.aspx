<%@ Page Language="C#" Inherits="MagicShopper.admin.orderStatusDelete" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Delete order statuses</title>
<script type="text/javascript">function confirmAction(message) { return confirm(message); }</script></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Delete order statuses</h2>
<ew:PopupWin id="popup" runat="server" />
<fieldset id="Fieldset1" runat="server">
<asp:DataGrid id="orderStatus_dg" runat="server" AllowPaging="true">
<Columns><asp:TemplateColumn><ItemTemplate> <asp:CheckBox id="delete_chb" runat="server" /> </ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<asp:Button id="delete_btn" runat="server" Text="Delete" />
</fieldset>
</form>
</body>
</html>
