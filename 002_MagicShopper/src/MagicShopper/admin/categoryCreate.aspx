<%@ Page Language="C#" Inherits="com.dravirio.MagicShopper.WebForm1" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: New category</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>New category</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
Name: <asp:TextBox id="catName_txt" runat="server" /><br />
<asp:CheckBox id="catSuspended_chb" runat="server" Text="Suspended" /><br />
<asp:Button id="create_btn" runat="server" Text="Create" />
<asp:Button id="clear_btn" runat="server" Text="Clear" />
<asp:Label id="footer_lbl" runat="server" />
</fieldset>
</form>
</body>
</html>
