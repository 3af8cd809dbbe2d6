<%@ Page Language="C#" Inherits="MagicShopper.registration" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Register</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2>Register</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<asp:Label id="message_lbl" runat="server" CssClass="required" /><br />
First name: <asp:TextBox id="fn_txt" runat="server" /><br />
Last name: <asp:TextBox id="ln_txt" runat="server" /><br />
Address: <asp:TextBox id="address1_txt" runat="server" /><br />
Address 2: <asp:TextBox id="address2_txt" runat="server" /><br />
City: <asp:TextBox id="city_txt" runat="server" /><br />
Country: <asp:DropDownList id="country_ddl" runat="server" AutoPostBack="true">
<asp:ListItem Value="">Country</asp:ListItem><asp:ListItem>USA</asp:ListItem><asp:ListItem>Others</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="country_txt" runat="server" /><br />
State: <asp:DropDownList id="state_ddl" runat="server"><asp:ListItem Value="">State</asp:ListItem><asp:ListItem>AL</asp:ListItem><asp:ListItem>AK</asp:ListItem><asp:ListItem>AZ</asp:ListItem><asp:ListItem>AR</asp:ListItem><asp:ListItem>CA</asp:ListItem><asp:ListItem>CO</asp:ListItem><asp:ListItem>CT</asp:ListItem><asp:ListItem>DE</asp:ListItem><asp:ListItem>DC</asp:ListItem><asp:ListItem>FL</asp:ListItem><asp:ListItem>GA</asp:ListItem><asp:ListItem>HI</asp:ListItem><asp:ListItem>ID</asp:ListItem><asp:ListItem>IL</asp:ListItem><asp:ListItem>IN</asp:ListItem><asp:ListItem>IA</asp:ListItem><asp:ListItem>KS</asp:ListItem><asp:ListItem>KY</asp:ListItem><asp:ListItem>LA</asp:ListItem><asp:ListItem>ME</asp:ListItem><asp:ListItem>MD</asp:ListItem><asp:ListItem>MA</asp:ListItem><asp:ListItem>MI</asp:ListItem><asp:ListItem>MN</asp:ListItem><asp:ListItem>MS</asp:ListItem><asp:ListItem>MO</asp:ListItem><asp:ListItem>MT</asp:ListItem><asp:ListItem>NE</asp:ListItem><asp:ListItem>NV</asp:ListItem><asp:ListItem>NH</asp:ListItem><asp:ListItem>NJ</asp:ListItem><asp:ListItem>NM</asp:ListItem><asp:ListItem>NY</asp:ListItem><asp:ListItem>NC</asp:ListItem><asp:ListItem>ND</asp:ListItem><asp:ListItem>OH</asp:ListItem><asp:ListItem>OK</asp:ListItem><asp:ListItem>OR</asp:ListItem><asp:ListItem>PA</asp:ListItem><asp:ListItem>RI</asp:ListItem><asp:ListItem>SC</asp:ListItem><asp:ListItem>SD</asp:ListItem><asp:ListItem>TN</asp:ListItem><asp:ListItem>TX</asp:ListItem><asp:ListItem>UT</asp:ListItem><asp:ListItem>VT</asp:ListItem><asp:ListItem>VA</asp:ListItem><asp:ListItem>WA</asp:ListItem><asp:ListItem>WV</asp:ListItem><asp:ListItem>WI</asp:ListItem><asp:ListItem>WY</asp:ListItem></asp:DropDownList>
Province: <asp:TextBox id="province_txt" runat="server" /><br />
Zip: <asp:TextBox id="zip_txt" runat="server" /><br />
Day phone: <asp:TextBox id="dayPhone_txt" runat="server" /> (USA: XXX-XXX-XXXX)<br />
Evening phone: <asp:TextBox id="eveningPhone_txt" runat="server" /><br />
Fax: <asp:TextBox id="fax_txt" runat="server" /><br />
E-mail: <asp:TextBox id="email_txt" runat="server" /><br />
<asp:TextBox id="userName_txt" runat="server" Visible="false" />
Password: <asp:TextBox id="password_txt" runat="server" TextMode="Password" /><br />
Confirm password: <asp:TextBox id="confimPassword_txt" runat="server" TextMode="Password" /><br />
Secret question: <asp:TextBox id="secretQuestion_txt" runat="server" /><br />
Secret answer: <asp:TextBox id="secretAnswer_txt" runat="server" /><br />
<asp:Button id="register_btn" runat="server" Text="Register" />
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
