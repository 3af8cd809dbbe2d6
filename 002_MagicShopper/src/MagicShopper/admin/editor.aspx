<%@ Page Language="C#" ValidateRequest="false" Inherits="MagicShopper.admin.editor" %>
<html>
<head><title>MagicShopper admin: Editor</title></head>
<body>
<form id="form1" runat="server">
<ftb:FreeTextBox id="editor_ctrl" runat="server" /><br />
<asp:Button id="apply_btn" runat="server" Text="Apply" />
</form>
</body>
</html>
