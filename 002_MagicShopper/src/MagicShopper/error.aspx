<%@ Page Language="C#" Inherits="MagicShopper.error" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Error</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2>Error</h2>
<asp:Label id="error_lbl" runat="server" />
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
