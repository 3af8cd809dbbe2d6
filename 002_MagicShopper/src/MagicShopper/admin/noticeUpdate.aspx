<%@ Page Language="C#" ValidateRequest="false" Inherits="MagicShopper.admin.noticeUpdate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Edit notices</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Edit notices</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
Notice: <asp:DropDownList id="notice_ddl" runat="server" AutoPostBack="true" /> number <asp:Label id="noticeId_lbl" runat="server" /><br />
Name: <asp:TextBox id="noticeName_txt" runat="server" /><br />
Text:<br /><ftb:FreeTextBox id="editor_ctrl" runat="server" /><br />
<asp:Button id="update_btn" runat="server" Text="Update" />
</fieldset>
</form>
</body>
</html>
