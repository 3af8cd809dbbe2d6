<%@ Page Language="C#" Inherits="MagicShopper.checkout" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Checkout</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2>Checkout</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<fieldset id="Fieldset1" runat="server">
<fieldset id="billInfo_fs" runat="server"><legend>Billing address</legend>
<asp:CheckBox id="load_chb" runat="server" AutoPostBack="true" Text="Use my registered address" /><br />
First name: <asp:TextBox id="fnBill_txt" runat="server" /><br />
Last name: <asp:TextBox id="lnBill_txt" runat="server" /><br />
Address: <asp:TextBox id="address1Bill_txt" runat="server" /><br />
Address 2: <asp:TextBox id="address2Bill_txt" runat="server" /><br />
City: <asp:TextBox id="cityBill_txt" runat="server" /><br />
Country: <asp:DropDownList id="countryBill_ddl" runat="server" AutoPostBack="true">
<asp:ListItem Value="">Country</asp:ListItem><asp:ListItem>USA</asp:ListItem><asp:ListItem>Others</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="countryBill_txt" runat="server" /><br />
State: <asp:DropDownList id="stateBill_ddl" runat="server"><asp:ListItem Value="">State</asp:ListItem><asp:ListItem>AL</asp:ListItem><asp:ListItem>AK</asp:ListItem><asp:ListItem>AZ</asp:ListItem><asp:ListItem>AR</asp:ListItem><asp:ListItem>CA</asp:ListItem><asp:ListItem>CO</asp:ListItem><asp:ListItem>CT</asp:ListItem><asp:ListItem>DE</asp:ListItem><asp:ListItem>DC</asp:ListItem><asp:ListItem>FL</asp:ListItem><asp:ListItem>GA</asp:ListItem><asp:ListItem>HI</asp:ListItem><asp:ListItem>ID</asp:ListItem><asp:ListItem>IL</asp:ListItem><asp:ListItem>IN</asp:ListItem><asp:ListItem>IA</asp:ListItem><asp:ListItem>KS</asp:ListItem><asp:ListItem>KY</asp:ListItem><asp:ListItem>LA</asp:ListItem><asp:ListItem>ME</asp:ListItem><asp:ListItem>MD</asp:ListItem><asp:ListItem>MA</asp:ListItem><asp:ListItem>MI</asp:ListItem><asp:ListItem>MN</asp:ListItem><asp:ListItem>MS</asp:ListItem><asp:ListItem>MO</asp:ListItem><asp:ListItem>MT</asp:ListItem><asp:ListItem>NE</asp:ListItem><asp:ListItem>NV</asp:ListItem><asp:ListItem>NH</asp:ListItem><asp:ListItem>NJ</asp:ListItem><asp:ListItem>NM</asp:ListItem><asp:ListItem>NY</asp:ListItem><asp:ListItem>NC</asp:ListItem><asp:ListItem>ND</asp:ListItem><asp:ListItem>OH</asp:ListItem><asp:ListItem>OK</asp:ListItem><asp:ListItem>OR</asp:ListItem><asp:ListItem>PA</asp:ListItem><asp:ListItem>RI</asp:ListItem><asp:ListItem>SC</asp:ListItem><asp:ListItem>SD</asp:ListItem><asp:ListItem>TN</asp:ListItem><asp:ListItem>TX</asp:ListItem><asp:ListItem>UT</asp:ListItem><asp:ListItem>VT</asp:ListItem><asp:ListItem>VA</asp:ListItem><asp:ListItem>WA</asp:ListItem><asp:ListItem>WV</asp:ListItem><asp:ListItem>WI</asp:ListItem><asp:ListItem>WY</asp:ListItem></asp:DropDownList>
Province: <asp:TextBox id="provinceBill_txt" runat="server" /><br />
Zip: <asp:TextBox id="zipBill_txt" runat="server" /><br />
Phone: <asp:TextBox id="phoneBill_txt" runat="server" /> (USA: XXX-XXX-XXXX)<br />
Fax: <asp:TextBox id="faxBill_txt" runat="server" /><br />
E-mail: <asp:TextBox id="emailBill_txt" runat="server" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="emailBill_txt"
 ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Valid email required." /><br />
</fieldset>
<asp:CheckBox id="address_chb" runat="server" AutoPostBack="true" Text="Ship to a different address" /><br />
<fieldset id="shipInfo_fs" runat="server"><legend>Shipping address</legend>
First name: <asp:TextBox id="fnShip_txt" runat="server" /><br />
Last name: <asp:TextBox id="lnShip_txt" runat="server" /><br />
Address: <asp:TextBox id="address1Ship_txt" runat="server" /><br />
Address 2: <asp:TextBox id="address2Ship_txt" runat="server" /><br />
City: <asp:TextBox id="cityShip_txt" runat="server" /><br />
Country: <asp:DropDownList id="countryShip_ddl" runat="server" AutoPostBack="true">
<asp:ListItem Value="">Country</asp:ListItem><asp:ListItem>USA</asp:ListItem><asp:ListItem>Others</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="countryShip_txt" runat="server" /><br />
State: <asp:DropDownList id="stateShip_ddl" runat="server"><asp:ListItem Value="">State</asp:ListItem><asp:ListItem>AL</asp:ListItem><asp:ListItem>AK</asp:ListItem><asp:ListItem>AZ</asp:ListItem><asp:ListItem>AR</asp:ListItem><asp:ListItem>CA</asp:ListItem><asp:ListItem>CO</asp:ListItem><asp:ListItem>CT</asp:ListItem><asp:ListItem>DE</asp:ListItem><asp:ListItem>DC</asp:ListItem><asp:ListItem>FL</asp:ListItem><asp:ListItem>GA</asp:ListItem><asp:ListItem>HI</asp:ListItem><asp:ListItem>ID</asp:ListItem><asp:ListItem>IL</asp:ListItem><asp:ListItem>IN</asp:ListItem><asp:ListItem>IA</asp:ListItem><asp:ListItem>KS</asp:ListItem><asp:ListItem>KY</asp:ListItem><asp:ListItem>LA</asp:ListItem><asp:ListItem>ME</asp:ListItem><asp:ListItem>MD</asp:ListItem><asp:ListItem>MA</asp:ListItem><asp:ListItem>MI</asp:ListItem><asp:ListItem>MN</asp:ListItem><asp:ListItem>MS</asp:ListItem><asp:ListItem>MO</asp:ListItem><asp:ListItem>MT</asp:ListItem><asp:ListItem>NE</asp:ListItem><asp:ListItem>NV</asp:ListItem><asp:ListItem>NH</asp:ListItem><asp:ListItem>NJ</asp:ListItem><asp:ListItem>NM</asp:ListItem><asp:ListItem>NY</asp:ListItem><asp:ListItem>NC</asp:ListItem><asp:ListItem>ND</asp:ListItem><asp:ListItem>OH</asp:ListItem><asp:ListItem>OK</asp:ListItem><asp:ListItem>OR</asp:ListItem><asp:ListItem>PA</asp:ListItem><asp:ListItem>RI</asp:ListItem><asp:ListItem>SC</asp:ListItem><asp:ListItem>SD</asp:ListItem><asp:ListItem>TN</asp:ListItem><asp:ListItem>TX</asp:ListItem><asp:ListItem>UT</asp:ListItem><asp:ListItem>VT</asp:ListItem><asp:ListItem>VA</asp:ListItem><asp:ListItem>WA</asp:ListItem><asp:ListItem>WV</asp:ListItem><asp:ListItem>WI</asp:ListItem><asp:ListItem>WY</asp:ListItem></asp:DropDownList>
Province: <asp:TextBox id="provinceShip_txt" runat="server" /><br />
Zip: <asp:TextBox id="zipShip_txt" runat="server" /><br />
Phone: <asp:TextBox id="phoneShip_txt" runat="server" /><br />
Fax: <asp:TextBox id="faxShip_txt" runat="server" /><br />
E-mail: <asp:TextBox id="emailShip_txt" runat="server" /><br />
</fieldset>
Order note: <asp:TextBox id="orderNote_txt" runat="server" TextMode="MultiLine" /><br />
Payment: <asp:DropDownList id="paymentType_ddl" runat="server" /><br />
<asp:ImageButton id="checkout1_btn" runat="server" ImageUrl="storeImg/checkout.jpg" AlternateText="Place order" />
</fieldset>
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
