<%@ Page Language="C#" Inherits="MagicShopper.registerConfirmation" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Registered</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2>Thank you for registering</h2>
You are registered and signed in as <asp:Label id="email_lbl" runat="server" />.<br />
<asp:Button id="shoppingCart_btn" runat="server" Text="Shopping cart" />
<asp:Button id="home_btn" runat="server" Text="Continue shopping" />
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
