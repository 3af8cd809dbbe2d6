<%@ Page Language="C#" Inherits="MagicShopper.admin.changeAdminEmailPassword" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Change e-mail and password</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Change e-mail and password</h2>
<maverick:DynaValidator id="DynaValidator1" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
New e-mail: <asp:TextBox id="email_txt" runat="server" /><br />
New password: <asp:TextBox id="password_txt" runat="server" TextMode="Password" /><br />
<asp:Button id="change_btn" runat="server" Text="Change" />
</fieldset>
</form>
</body>
</html>
