<%@ Page Language="C#" Inherits="MagicShopper.admin.shoppingCartItemUpdate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Cart item</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Cart item</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<asp:Label id="hidden_lbl" runat="server" Visible="false" />
Cart item number: <asp:TextBox id="insertID_txt" runat="server" />
<asp:Button id="search_btn" runat="server" Text="Search" />
<asp:Label id="message_lbl" runat="server" /><br />
<fieldset id="Fieldset1" runat="server">
Cart: <asp:TextBox id="shopCartId_txt" runat="server" /> <asp:HyperLink id="ShopCart_link" runat="server" Text="Cart" /><br />
Product: <asp:TextBox id="prodId_txt" runat="server" /> <asp:HyperLink id="product_link" runat="server" Text="Product" /><br />
Product name: <asp:TextBox id="prodName_txt" runat="server" /><br />
SKU: <asp:TextBox id="sku_txt" runat="server" /><br />
Price: <asp:TextBox id="shopCartItemPrice_txt" runat="server" /><br />
Quantity: <asp:TextBox id="quantity_txt" runat="server" /><br />
Created: <asp:Label id="dateCreated_lbl" runat="server" /><br />
Deleted: <asp:Label id="dateDeleted_lbl" runat="server" /><br />
Suspended: <asp:CheckBox id="suspended_chb" runat="server" /><br />
<asp:Button id="update_btn" runat="server" Text="Update" />
</fieldset>
</form>
</body>
</html>
