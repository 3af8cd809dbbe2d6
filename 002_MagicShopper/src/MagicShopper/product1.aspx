<%@ Page Language="C#" Inherits="MagicShopper.product1" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Product</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<h2><asp:Label id="name_lbl" runat="server" /></h2>
<asp:Image id="prodImg" runat="server" /><br />
<asp:ImageButton id="enlarge_btn" runat="server" ImageUrl="storeImg/enlarge.jpg" AlternateText="Enlarge" /><br />
Manufacturer: <asp:Label id="manu_lbl" runat="server" /><br />
Price: <asp:Label id="price_lbl" runat="server" CssClass="productPrice" />
<asp:Label id="salePrice_lbl" runat="server" CssClass="productPrice" /><br />
<img src="storeImg/prodDescHeader.jpg" alt="" /><br />
<asp:Label id="desc_lbl" runat="server" /><br />
<img src="storeImg/prodDescFooter.jpg" alt="" /><br />
<asp:Label id="outStock_lbl" runat="server" Text="Out of stock" CssClass="required" /><br />
Quantity: <asp:TextBox id="qty_txt" runat="server" Text="1" Columns="3" />
<asp:ImageButton id="add_btn" runat="server" ImageUrl="storeImg/addToCart.jpg" AlternateText="Add to cart" />
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
