<%@ Page Language="C#" Inherits="MagicShopper.admin.shopCartUpdate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Cart</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Cart</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<asp:Label id="hidden_lbl" runat="server" Visible="false" />
Cart number: <asp:TextBox id="insertID_txt" runat="server" />
<asp:Button id="search_btn" runat="server" Text="Search" />
<asp:Label id="message_lbl" runat="server" /><br />
<fieldset id="FIELDSET1" runat="server">
Shopper: <asp:TextBox id="shopperId_txt" runat="server" /> <asp:HyperLink id="shopper_link" runat="server" Text="Shopper" /><br />
Quantity: <asp:TextBox id="qty_txt" runat="server" /><br />
Subtotal: <asp:TextBox id="subtotal_txt" runat="server" /><br />
Shipping: <asp:TextBox id="shippingCosts_txt" runat="server" /><br />
Shipping type: <asp:TextBox id="shippingType_txt" runat="server" /><br />
Tax: <asp:TextBox id="tax_txt" runat="server" /><br />
Total: <asp:TextBox id="total_txt" runat="server" /><br />
Created: <asp:Label id="dateCreated_lbl" runat="server" /><br />
Deleted: <asp:Label id="dateDeleted_lbl" runat="server" /><br />
Suspended: <asp:CheckBox id="suspended_chb" runat="server" /><br />
<asp:Button id="update_btn" runat="server" Text="Update" />
</fieldset>
</form>
</body>
</html>
