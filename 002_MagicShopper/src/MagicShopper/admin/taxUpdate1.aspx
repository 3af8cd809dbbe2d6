<%@ Page Language="C#" Inherits="MagicShopper.admin.taxUpdate1" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Taxes</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Taxes</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
State: <asp:DropDownList id="state_ddl" runat="server" AutoPostBack="true" /><br />
Rate (a fraction, 0.08 is 8%): <asp:TextBox id="tax_txt" runat="server" /><br />
<asp:Button id="updat_btn" runat="server" Text="Set rate" />
<asp:Button id="update_btn" runat="server" Text="Set rate" Visible="false" />
<asp:Button id="finish_btn" runat="server" Text="Save all" />
</fieldset>
</form>
</body>
</html>
