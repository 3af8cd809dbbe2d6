<%@ Page Language="C#" Inherits="MagicShopper.login" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Sign in</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2>Sign in</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:Label id="authMsg_lbl" runat="server" CssClass="required" /><br />
E-mail: <asp:TextBox id="email_txt" runat="server" /><br />
Password: <asp:TextBox id="pwd_txt" runat="server" TextMode="Password" /><br />
<asp:Button id="login_btn" runat="server" Text="Sign in" />
<asp:LinkButton id="forgotPass_lnk" runat="server" Text="Forgot your password?" />
<a href="registration.aspx">New customer? Register</a>
<div id="forgotPassTbl" class="hide">
<asp:Label id="message_lbl" runat="server" CssClass="required" /><br />
E-mail: <asp:TextBox id="emailAddress_txt" runat="server" />
<asp:Button id="find_btn" runat="server" Text="Find" /><br />
</div>
<div id="secret" class="hide">
<asp:Label id="secretQ_lbl" runat="server" /><br />
Answer: <asp:TextBox id="secretA" runat="server" />
<asp:Button id="submit_btn" runat="server" Text="Submit" /><br />
<asp:Label id="password_lbl" runat="server" />
</div>
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
