<%@ Page Language="C#" Inherits="MagicShopper.admin.shopperUpdate" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Shopper</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Shopper</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<asp:Label id="hidden_lbl" runat="server" Visible="false" />
Shopper number: <asp:TextBox id="insertID_txt" runat="server" />
<asp:Button id="search_btn" runat="server" Text="Search" />
<asp:Label id="message_lbl" runat="server" /><br />
<fieldset id="Fieldset1" runat="server">
First name: <asp:TextBox id="fn_txt" runat="server" /><br />
Last name: <asp:TextBox id="ln_txt" runat="server" /><br />
Address 1: <asp:TextBox id="address1_txt" runat="server" /><br />
Address 2: <asp:TextBox id="address2_txt" runat="server" /><br />
City: <asp:TextBox id="city_txt" runat="server" /><br />
State: <asp:DropDownList id="state_ddl" runat="server"><asp:ListItem Value="">State</asp:ListItem><asp:ListItem>AL</asp:ListItem><asp:ListItem>AK</asp:ListItem><asp:ListItem>AZ</asp:ListItem><asp:ListItem>AR</asp:ListItem><asp:ListItem>CA</asp:ListItem><asp:ListItem>CO</asp:ListItem><asp:ListItem>CT</asp:ListItem><asp:ListItem>DE</asp:ListItem><asp:ListItem>DC</asp:ListItem><asp:ListItem>FL</asp:ListItem><asp:ListItem>GA</asp:ListItem><asp:ListItem>HI</asp:ListItem><asp:ListItem>ID</asp:ListItem><asp:ListItem>IL</asp:ListItem><asp:ListItem>IN</asp:ListItem><asp:ListItem>IA</asp:ListItem><asp:ListItem>KS</asp:ListItem><asp:ListItem>KY</asp:ListItem><asp:ListItem>LA</asp:ListItem><asp:ListItem>ME</asp:ListItem><asp:ListItem>MD</asp:ListItem><asp:ListItem>MA</asp:ListItem><asp:ListItem>MI</asp:ListItem><asp:ListItem>MN</asp:ListItem><asp:ListItem>MS</asp:ListItem><asp:ListItem>MO</asp:ListItem><asp:ListItem>MT</asp:ListItem><asp:ListItem>NE</asp:ListItem><asp:ListItem>NV</asp:ListItem><asp:ListItem>NH</asp:ListItem><asp:ListItem>NJ</asp:ListItem><asp:ListItem>NM</asp:ListItem><asp:ListItem>NY</asp:ListItem><asp:ListItem>NC</asp:ListItem><asp:ListItem>ND</asp:ListItem><asp:ListItem>OH</asp:ListItem><asp:ListItem>OK</asp:ListItem><asp:ListItem>OR</asp:ListItem><asp:ListItem>PA</asp:ListItem><asp:ListItem>RI</asp:ListItem><asp:ListItem>SC</asp:ListItem><asp:ListItem>SD</asp:ListItem><asp:ListItem>TN</asp:ListItem><asp:ListItem>TX</asp:ListItem><asp:ListItem>UT</asp:ListItem><asp:ListItem>VT</asp:ListItem><asp:ListItem>VA</asp:ListItem><asp:ListItem>WA</asp:ListItem><asp:ListItem>WV</asp:ListItem><asp:ListItem>WI</asp:ListItem><asp:ListItem>WY</asp:ListItem></asp:DropDownList><br />
Zip: <asp:TextBox id="zip_txt" runat="server" /><br />
Province: <asp:TextBox id="province_txt" runat="server" /><br />
Country: <asp:DropDownList id="country_ddl" runat="server" AutoPostBack="true"><asp:ListItem>Country</asp:ListItem><asp:ListItem>USA</asp:ListItem><asp:ListItem>Others</asp:ListItem></asp:DropDownList>
<asp:TextBox id="country_txt" runat="server" /><br />
Morning phone: <asp:TextBox id="phoneM_txt" runat="server" /><br />
Evening phone: <asp:TextBox id="phoneE_txt" runat="server" /><br />
Fax: <asp:TextBox id="fax_txt" runat="server" /><br />
E-mail: <asp:TextBox id="email_txt" runat="server" /><br />
User name: <asp:TextBox id="userName_txt" runat="server" /><br />
Password: <asp:TextBox id="password_txt" runat="server" /><br />
Secret question: <asp:TextBox id="question_txt" runat="server" /><br />
Secret answer: <asp:TextBox id="answer_txt" runat="server" /><br />
Registered: <asp:Label id="dateEnter_lbl" runat="server" /><br />
Created: <asp:Label id="dateCreated_lbl" runat="server" /><br />
Deleted: <asp:Label id="dateDeleted_lbl" runat="server" /><br />
Suspended: <asp:CheckBox id="suspended_chb" runat="server" /><br />
<asp:Button id="update_btn" runat="server" Text="Update" />
</fieldset>
</form>
</body>
</html>
