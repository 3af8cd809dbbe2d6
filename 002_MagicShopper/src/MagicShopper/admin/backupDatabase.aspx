<%@ Page Language="C#" Inherits="MagicShopper.admin.backupDatabase" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Backup and restore</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Backup and restore</h2>
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
<asp:Button id="backup_btn" runat="server" Text="Backup" />
<asp:Button id="restore_btn" runat="server" Text="Restore" />
</fieldset>
</form>
</body>
</html>
