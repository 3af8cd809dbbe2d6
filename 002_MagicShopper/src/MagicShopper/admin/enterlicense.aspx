<%@ Page Language="C#" Inherits="MagicShopper.admin.enterlicense" %>
<html>
<head><title>MagicShopper: licence</title></head>
<body>
<form id="form1" runat="server">
<h2>Licence</h2>
<asp:Label id="message_lbl" runat="server" ForeColor="Red" /><br />
Domain: <asp:TextBox id="domain_txt" runat="server" />
<asp:RequiredFieldValidator id="domain_valid" runat="server" ControlToValidate="domain_txt" ErrorMessage="The domain is required." /><br />
Licence key: <asp:TextBox id="license_txt" runat="server" Columns="60" /><br />
<asp:Button id="register_btn" runat="server" Text="Register" />
<asp:Button id="try_btn" runat="server" Text="Try" />
</form>
</body>
</html>
