<%@ Page Language="C#" Inherits="MagicShopper.admin.loginDefault" %>
<html>
<head><title>MagicShopper admin: Login</title><style type="text/css">.hide { display: none; } .show { display: block; }</style></head>
<body>
<form id="form1" runat="server">
<h2>Login</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<fieldset id="Fieldset1" runat="server">
<asp:Label id="authMsg_lbl" runat="server" ForeColor="Red" /><br />
E-mail: <asp:TextBox id="email_txt" runat="server" /><br />
Password: <asp:TextBox id="pwd_txt" runat="server" TextMode="Password" /><br />
<asp:Button id="login_btn" runat="server" Text="Login" />
<asp:LinkButton id="forgotPass_lnk" runat="server" Text="Forgot your password?" />
</fieldset>
<div id="forgotPassTbl" class="hide">
<asp:Label id="message_lbl" runat="server" ForeColor="Red" /><br />
E-mail: <asp:TextBox id="emailAddress_txt" runat="server" />
<asp:Button id="find_btn" runat="server" Text="Find" /><br />
</div>
<div id="secret" class="hide">
<asp:Label id="secretQ_lbl" runat="server" /><br />
Answer: <asp:TextBox id="secretA" runat="server" />
<asp:Button id="submit_btn" runat="server" Text="Submit" /><br />
<asp:Label id="password_lbl" runat="server" />
</div>
<div id="givemethesecret" class="hide"></div>
</form>
</body>
</html>
