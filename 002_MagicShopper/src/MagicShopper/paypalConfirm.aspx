<%@ Page Language="C#" Inherits="MagicShopper.paypalConfirm" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Confirm your order</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2>Order <asp:Label id="orderId_lbl" runat="server" /></h2>
<asp:DataGrid id="itemList_dg" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn HeaderText="Product" DataField="ProductName" />
<asp:BoundColumn HeaderText="SKU" DataField="prodSku" />
<asp:BoundColumn HeaderText="Quantity" DataField="Qty" />
<asp:BoundColumn HeaderText="Price" DataField="Price" />
<asp:TemplateColumn HeaderText="Total"><ItemTemplate> <asp:Label id="totalPrice_lbl" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
Items: <asp:Label id="qty_lbl" runat="server" /><br />
Subtotal: <asp:Label id="subTotalPrice_lbl" runat="server" /><br />
Shipping (<asp:Label id="shippingType_lbl" runat="server" />): <asp:Label id="shippingPrice_lbl" runat="server" /><br />
Tax: <asp:Label id="tax_lbl" runat="server" /><br />
Total: <asp:Label id="total_lbl" runat="server" CssClass="productPrice" /><br />
<fieldset><legend>Billing address</legend>
<asp:Label id="nameBill_lbl" runat="server" /><br />
<asp:Label id="addressBill_lbl" runat="server" /><br />
<asp:Label id="address2Bill_lbl" runat="server" /><br />
<asp:Label id="stateProvinceZipBill_lbl" runat="server" /><br />
<asp:Label id="countryBill_lbl" runat="server" /><br />
<asp:Label id="phoneBill_lbl" runat="server" /><br />
<asp:ImageButton id="updateBillInfo_btn" runat="server" ImageUrl="storeImg/update.jpg" AlternateText="Edit billing address" />
</fieldset>
<fieldset><legend>Shipping address</legend>
<asp:Label id="nameShip_lbl" runat="server" /><br />
<asp:Label id="addressShip_lbl" runat="server" /><br />
<asp:Label id="address2Ship_lbl" runat="server" /><br />
<asp:Label id="stateProvinceZipShip_lbl" runat="server" /><br />
<asp:Label id="countryShip_lbl" runat="server" /><br />
<asp:Label id="phoneShip_lbl" runat="server" /><br />
<asp:ImageButton id="updateShipInfo_lbl" runat="server" ImageUrl="storeImg/update.jpg" AlternateText="Edit shipping address" />
</fieldset>
Pay with PayPal: <paypal:UploadCompleteCartButton id="ppCart" runat="server" />
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
