<%@ Page Language="C#" Inherits="MagicShopper.admin.setup1" %>
<html>
<head><title>MagicShopper setup: agreement</title></head>
<body>
<form id="form1" runat="server">
<h2>Licence agreement</h2>
<ftb:FreeTextBox id="agreebox_ftb" runat="server" />
<br />
<asp:Button id="agree_btn" runat="server" Text="Agree" />
</form>
</body>
</html>
