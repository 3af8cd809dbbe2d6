<%@ Page Language="C#" Inherits="MagicShopper.admin.startupInfo" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Home page</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Home page</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
The storefront opens with: <asp:Label id="currentHomePage_lbl" runat="server" /><br />
Open it with: <asp:DropDownList id="homePageCandidates_ddl" runat="server" /><br />
<asp:Button id="submit_btn" runat="server" Text="Save" />
</fieldset>
</form>
</body>
</html>
