<%@ Page Language="C#" ValidateRequest="false" Inherits="MagicShopper.admin.metadata" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Metadata</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Metadata</h2>
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
<asp:TextBox id="metadata_tb" runat="server" TextMode="MultiLine" Rows="10" Columns="80" /><br />
<asp:Button id="update_btn" runat="server" Text="Save" />
</fieldset>
</form>
</body>
</html>
