<%@ Page Language="C#" Inherits="MagicShopper.hotseller" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Hot sellers</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2>Hot sellers</h2>
<asp:DataList id="hotsellerDL" runat="server" RepeatColumns="3" RepeatDirection="Horizontal">
<ItemTemplate>
<a href='product1.aspx?id=<%# DataBinder.Eval(Container.DataItem, "id") %>'><img src='<%# getFullImagePath((string) DataBinder.Eval(Container.DataItem, "image")) %>' alt="" /><br />
<%# DataBinder.Eval(Container.DataItem, "name") %></a><br />
<span class="productPrice"><%# MagicShopper.utility.CultureInfoUtil.toCurrencyFormat((float) DataBinder.Eval(Container.DataItem, "finalPrice")) %></span>
<asp:Label id="salePrice_lbl" runat="server" CssClass="productSaleOldPrice" />
</ItemTemplate>
</asp:DataList>
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
