<%@ Page Language="C#" Inherits="MagicShopper.orderStatus" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Order status</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2>Order status</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<asp:Label id="message_lbl" runat="server" CssClass="required" /><br />
Order number: <asp:TextBox id="orderNumber_txt" runat="server" />
<asp:Button id="Button1" runat="server" Text="Look up" />
<div id="info" runat="server">
Order: <asp:Label id="orderNumber_lbl" runat="server" /><br />
Status: <asp:Label id="orderStatusStage_lbl" runat="server" /><br />
<asp:Label id="orderStatusNote_lbl" runat="server" /><br />
<asp:Label id="CarrierName1_lbl" runat="server" Text="Carrier:" /> <asp:Label id="carrierType_lbl" runat="server" /><br />
<asp:Label id="trackingNumber_lbl" runat="server" Text="Tracking number:" /> <asp:Label id="shippingNumber_lbl" runat="server" /><br />
<asp:Label id="date1_lbl" runat="server" Text="Date:" /> <asp:Label id="date_lbl" runat="server" /><br />
<asp:Label id="additionalNote_lbl" runat="server" />
</div>
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
