<%@ Page Language="C#" Inherits="MagicShopper.shopcart" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Shopping cart</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2>Shopping cart</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:Label id="emptyCart_lbl" runat="server" Text="Your shopping cart is empty." />
<asp:DataGrid id="itemList_dg" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="Item"><ItemTemplate> <asp:Label id="id_lbl" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="Product" DataField="ProductName" />
<asp:TemplateColumn HeaderText="Quantity"><ItemTemplate> <asp:TextBox id="qty_txt" runat="server" Columns="3" Text='<%# DataBinder.Eval(Container.DataItem, "Qty") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Price"><ItemTemplate> <asp:TextBox id="price_txt" runat="server" Columns="8" ReadOnly="true" Text='<%# DataBinder.Eval(Container.DataItem, "Price") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Total"><ItemTemplate> <asp:Label id="lineTotal_lbl" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:ImageButton id="delete_btn" runat="server" CommandName="delete" ImageUrl="storeImg/deleteFromCart.jpg" AlternateText="Remove" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="edit" runat="server" Visible="false" />
Shipping option: <asp:DropDownList id="ship_ddl" runat="server" /><br />
Subtotal: <asp:Label id="subTotal_lbl" runat="server" /><br />
Shipping: <asp:Label id="shipping_lbl" runat="server" /><br />
Total: <asp:Label id="total_lbl" runat="server" CssClass="productPrice" /><br />
<asp:ImageButton id="update_btn" runat="server" ImageUrl="storeImg/update.jpg" AlternateText="Update" />
<asp:ImageButton id="continueShopping_btn" runat="server" ImageUrl="storeImg/continueShopping.jpg" AlternateText="Continue shopping" />
<asp:ImageButton id="checkout_btn" runat="server" ImageUrl="storeImg/checkout.jpg" AlternateText="Checkout" />
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
