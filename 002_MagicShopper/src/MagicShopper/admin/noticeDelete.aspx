<%@ Page Language="C#" Inherits="MagicShopper.admin.noticeDelete" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Delete notices</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Delete notices</h2>
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
<asp:DataGrid id="grid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="Delete"><ItemTemplate>
<asp:CheckBox id="delete_chb" runat="server" />
</ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="noticeId" HeaderText="Number" />
<asp:BoundColumn DataField="noticeName" HeaderText="Name" />
</Columns>
</asp:DataGrid>
<asp:Button id="delete_btn" runat="server" Text="Delete" />
</fieldset>
</form>
</body>
</html>
