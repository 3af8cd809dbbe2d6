<%@ Page Language="C#" Inherits="MagicShopper.admin.styleSheetUpdate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Stylesheet</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Stylesheet</h2>
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
<asp:TextBox id="css_tb" runat="server" TextMode="MultiLine" Rows="25" Columns="80" /><br />
<asp:Button id="update_btn" runat="server" Text="Save" />
</fieldset>
</form>
</body>
</html>
