<%@ Page Language="C#" Inherits="MagicShopper.template" %>
<html>
<head><title>Product</title></head>
<body>
<form id="form1" runat="server">
<asp:Label id="name_lbl" runat="server" /><br />
<asp:Image id="prodImg" runat="server" /><br />
<asp:ImageButton id="enlarge_btn" runat="server" ImageUrl="storeImg/enlarge.jpg" /><br />
<asp:Label id="manu_lbl" runat="server" /><br />
<asp:Label id="price_lbl" runat="server" /><br />
<asp:Label id="desc_lbl" runat="server" /><br />
<asp:TextBox id="qty_txt" runat="server" />
<asp:ImageButton id="add_btn" runat="server" ImageUrl="storeImg/addToCart.jpg" />
</form>
</body>
</html>
