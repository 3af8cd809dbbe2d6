<%@ Page Language="C#" Inherits="MagicShopper.admin.configuration" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Configuration</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Configuration</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<ew:PopupWin id="popu" runat="server" />
<ew:PopupWin id="Popupwin1" runat="server" />
<fieldset id="FIELDSET1" runat="server">
Connection string: <asp:TextBox id="conStr_txt" runat="server" /><br />
Product image folder: <asp:TextBox id="productImage_txt" runat="server" /><br />
Thumbnail width: <asp:TextBox id="thumbnailWidth_txt" runat="server" /><br />
Thumbnail height: <asp:TextBox id="thumbnailHeight_txt" runat="server" /><br />
Menu folder: <asp:TextBox id="menuFolder_txt" runat="server" /><br />
Search results per page: <asp:TextBox id="searchResultPerPage_txt" runat="server" /><br />
Search results columns: <asp:TextBox id="searchResultsColumns_txt" runat="server" /><br />
<asp:CheckBox id="payPal_chb" runat="server" Text="PayPal on" /><br />
PayPal business e-mail: <asp:TextBox id="payPalBusinessEmail_txt" runat="server" /><br />
Mail server: <asp:TextBox id="mailServer_txt" runat="server" /><asp:TextBox id="mailServer_" runat="server" Visible="false" /><br />
Mail user: <asp:TextBox id="username_txt" runat="server" /><br />
Mail password: <asp:TextBox id="password_txt" runat="server" /><asp:TextBox id="password_txtx" runat="server" Visible="false" /><br />
Confirmation e-mail: <asp:TextBox id="confirEmail_txt" runat="server" /><asp:TextBox id="confirEmail" runat="server" Visible="false" /><br />
Domain URL: <asp:TextBox id="domainUrl_txt" runat="server" /><br />
<h3>Shipping</h3>
<asp:CheckBox id="option0_chb" runat="server" AutoPostBack="true" Text="Option 1" /> <asp:Label id="label0_lb" runat="server" Text="Name" /> <asp:TextBox id="value0_txt" runat="server" /><br />
<asp:CheckBox id="option1_chb" runat="server" AutoPostBack="true" Text="Option 2" /> <asp:Label id="label1_lb" runat="server" Text="Name" /> <asp:TextBox id="value1_txt" runat="server" /><br />
<asp:CheckBox id="option2_chb" runat="server" AutoPostBack="true" Text="Option 3" /> <asp:Label id="label2_lb" runat="server" Text="Name" /> <asp:TextBox id="value2_txt" runat="server" /><br />
<asp:CheckBox id="option3_chb" runat="server" AutoPostBack="true" Text="Option 4" /> <asp:Label id="label3_lb" runat="server" Text="Name" /> <asp:TextBox id="value3_txt" runat="server" /><br />
Method: <asp:DropDownList id="shipMethod_ddl" runat="server" AutoPostBack="true" /><br />
<fieldset id="fixedShip_fld" runat="server"><legend>Fixed shipping</legend>
Option 1 free after <asp:TextBox id="fixedShip_0_txt" runat="server" /><br />
Option 2 free after <asp:TextBox id="fixedShip_1_txt" runat="server" /><br />
Option 3 free after <asp:TextBox id="fixedShip_2_txt" runat="server" /><br />
Option 4 free after <asp:TextBox id="fixedShip_3_txt" runat="server" /><br />
</fieldset>
<fieldset id="percentage_fld" runat="server"><legend>Percentage shipping</legend>
Option 1: percentage <asp:TextBox id="percentShip0_percent_txt" runat="server" /> free after <asp:TextBox id="percentShip0_freeAfter_txt" runat="server" /><br />
Option 2: percentage <asp:TextBox id="percentShip1_percent_txt" runat="server" /> free after <asp:TextBox id="percentShip1_freeAfter_txt" runat="server" /><br />
Option 3: percentage <asp:TextBox id="percentShip2_percent_txt" runat="server" /> free after <asp:TextBox id="percentShip2_freeAfter_txt" runat="server" /><br />
Option 4: percentage <asp:TextBox id="percentShip3_percent_txt" runat="server" /> free after <asp:TextBox id="percentShip3_freeAfter_txt" runat="server" /><br />
</fieldset>
<fieldset id="range_fld" runat="server"><legend>Range shipping</legend>
Option 1:<br />
From <asp:TextBox id="fromShip0_0_txt" runat="server" /> to <asp:TextBox id="toShip0_0_txt" runat="server" /> costs <asp:TextBox id="valueShip0_0_txt" runat="server" /><br />
From <asp:TextBox id="fromShip0_1_txt" runat="server" /> to <asp:TextBox id="toShip0_1_txt" runat="server" /> costs <asp:TextBox id="valueShip0_1_txt" runat="server" /><br />
From <asp:TextBox id="fromShip0_2_txt" runat="server" /> to <asp:TextBox id="toShip0_2_txt" runat="server" /> costs <asp:TextBox id="valueShip0_2_txt" runat="server" /><br />
From <asp:TextBox id="fromShip0_3_txt" runat="server" /> to <asp:TextBox id="toShip0_3_txt" runat="server" /> costs <asp:TextBox id="valueShip0_3_txt" runat="server" /><br />
Free after <asp:TextBox id="freeAfterShip0_txt" runat="server" /><br />
Option 2:<br />
From <asp:TextBox id="fromShip1_0_txt" runat="server" /> to <asp:TextBox id="toShip1_0_txt" runat="server" /> costs <asp:TextBox id="valueShip1_0_txt" runat="server" /><br />
From <asp:TextBox id="fromShip1_1_txt" runat="server" /> to <asp:TextBox id="toShip1_1_txt" runat="server" /> costs <asp:TextBox id="valueShip1_1_txt" runat="server" /><br />
From <asp:TextBox id="fromShip1_2_txt" runat="server" /> to <asp:TextBox id="toShip1_2_txt" runat="server" /> costs <asp:TextBox id="valueShip1_2_txt" runat="server" /><br />
From <asp:TextBox id="fromShip1_3_txt" runat="server" /> to <asp:TextBox id="toShip1_3_txt" runat="server" /> costs <asp:TextBox id="valueShip1_3_txt" runat="server" /><br />
Free after <asp:TextBox id="freeAfterShip1_txt" runat="server" /><br />
Option 3:<br />
From <asp:TextBox id="fromShip2_0_txt" runat="server" /> to <asp:TextBox id="toShip2_0_txt" runat="server" /> costs <asp:TextBox id="valueShip2_0_txt" runat="server" /><br />
From <asp:TextBox id="fromShip2_1_txt" runat="server" /> to <asp:TextBox id="toShip2_1_txt" runat="server" /> costs <asp:TextBox id="valueShip2_1_txt" runat="server" /><br />
From <asp:TextBox id="fromShip2_2_txt" runat="server" /> to <asp:TextBox id="toShip2_2_txt" runat="server" /> costs <asp:TextBox id="valueShip2_2_txt" runat="server" /><br />
From <asp:TextBox id="fromShip2_3_txt" runat="server" /> to <asp:TextBox id="toShip2_3_txt" runat="server" /> costs <asp:TextBox id="valueShip2_3_txt" runat="server" /><br />
Free after <asp:TextBox id="freeAfterShip2_txt" runat="server" /><br />
Option 4:<br />
From <asp:TextBox id="fromShip3_0_txt" runat="server" /> to <asp:TextBox id="toShip3_0_txt" runat="server" /> costs <asp:TextBox id="valueShip3_0_txt" runat="server" /><br />
From <asp:TextBox id="fromShip3_1_txt" runat="server" /> to <asp:TextBox id="toShip3_1_txt" runat="server" /> costs <asp:TextBox id="valueShip3_1_txt" runat="server" /><br />
From <asp:TextBox id="fromShip3_2_txt" runat="server" /> to <asp:TextBox id="toShip3_2_txt" runat="server" /> costs <asp:TextBox id="valueShip3_2_txt" runat="server" /><br />
From <asp:TextBox id="fromShip3_3_txt" runat="server" /> to <asp:TextBox id="toShip3_3_txt" runat="server" /> costs <asp:TextBox id="valueShip3_3_txt" runat="server" /><br />
Free after <asp:TextBox id="freeAfterShip3_txt" runat="server" /><br />
</fieldset>
<h3>Payment types</h3>
<asp:CheckBoxList id="paymentTypeList_chbl" runat="server" /><asp:CheckBox id="creditCard_chb" runat="server" Visible="false" />
<asp:Button id="submit_txt" runat="server" Text="Save" />
</fieldset>
</form>
</body>
</html>
