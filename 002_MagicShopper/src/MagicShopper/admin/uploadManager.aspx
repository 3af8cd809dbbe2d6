<%@ Page Language="C#" Inherits="MagicShopper.admin.uploadManager" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Store images</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<admin:menu id="menu" runat="server" />
<h2>Store images (.jpg)</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
Header: <input type="file" id="fileUploadHeader" runat="server" /><br />
Add to cart: <input type="file" id="fileUploadAddToCart" runat="server" /><br />
Checkout: <input type="file" id="fileUploadCheckout" runat="server" /><br />
Continue shopping: <input type="file" id="fileUploadContinueShopping" runat="server" /><br />
Enlarge: <input type="file" id="fileUploadEnlarge" runat="server" /><br />
Update: <input type="file" id="fileUploadUpdate" runat="server" /><br />
Delete from cart: <input type="file" id="fileUploadDelete" runat="server" /><br />
Header menu: <input type="file" id="headerMenu" runat="server" /><br />
Menu background: <input type="file" id="menuback" runat="server" /><br />
Product description header: <input type="file" id="prodDescHeader" runat="server" /><br />
Product description footer: <input type="file" id="prodDescFooter" runat="server" /><br />
Footer menu: <input type="file" id="footerMenu" runat="server" /><br />
<asp:Button id="submit_btn" runat="server" Text="Upload" />
</fieldset>
</form>
</body>
</html>
