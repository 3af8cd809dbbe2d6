<%@ Page Language="C#" Inherits="MagicShopper.notice" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<asp:Label id="desc_txt" runat="server" />
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
