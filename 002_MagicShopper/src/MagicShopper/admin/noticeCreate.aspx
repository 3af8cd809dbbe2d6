<%@ Page Language="C#" ValidateRequest="false" Inherits="MagicShopper.admin.noticeCreate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: New notice</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>New notice</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<ew:PopupWin id="PopupWin1" runat="server" />
<fieldset id="FIELDSET1" runat="server">
Name: <asp:TextBox id="noticeName_txt" runat="server" /><br />
Text:<br /><ftb:FreeTextBox id="editor_ctrl" runat="server" /><br />
<asp:Button id="create_btn" runat="server" Text="Create" />
</fieldset>
</form>
</body>
</html>
