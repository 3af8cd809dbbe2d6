<%@ Page Language="C#" Inherits="MagicShopper.admin.orderStatusUpdate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Order status</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Order status</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<asp:Label id="hidden_lbl" runat="server" Visible="false" />
Order status number: <asp:TextBox id="insertID_txt" runat="server" />
<asp:Button id="search_btn" runat="server" Text="Search" />
<asp:Label id="message_lbl" runat="server" /><br />
<fieldset id="Fieldset1" runat="server">
Stage: <asp:RadioButtonList id="statusStage_rb" runat="server" />
Shipped: <asp:TextBox id="dateShipped_txt" runat="server" ReadOnly="true" /> <asp:Button id="updateShipped_btn" runat="server" Text="Set date shipped" /><br />
Delivered: <asp:TextBox id="dateDelivered_txt" runat="server" ReadOnly="true" /> <asp:Button id="updateFulfilled_btn" runat="server" Text="Set date delivered" /><br />
<asp:Calendar id="calendar_cal" runat="server" Visible="false" />
Carrier (-1 undefined, 0 UPS, 1 FEDEX, 2 POST): <asp:TextBox id="carrierType_txt" runat="server" /><br />
Tracking number: <asp:TextBox id="shippingNumber_txt" runat="server" /><br />
Carrier website: <asp:TextBox id="carrierWebsite_txt" runat="server" /><br />
Notes: <asp:TextBox id="notes_txt" runat="server" TextMode="MultiLine" /><br />
Suspended: <asp:CheckBox id="suspended_chb" runat="server" /><br />
<asp:Button id="update_btn" runat="server" Text="Update" />
</fieldset>
</form>
</body>
</html>
