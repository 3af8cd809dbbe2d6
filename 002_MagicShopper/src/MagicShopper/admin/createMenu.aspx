<%@ Page Language="C#" Inherits="MagicShopper.createMenu" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Storefront menu</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Storefront menu</h2>
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
Categories:<br />
<asp:ListBox id="cat_lb" runat="server" Rows="8" />
<asp:ImageButton id="catUp_btn" runat="server" AlternateText="Up" />
<asp:ImageButton id="catDown_btn" runat="server" AlternateText="Down" />
<asp:ImageButton id="saveCat_btn" runat="server" AlternateText="Keep category order" />
<asp:ImageButton id="subCat_btn" runat="server" AlternateText="Show subcategories" /><br />
Subcategories of the chosen category:<br />
<asp:ListBox id="subcat_lb" runat="server" Rows="8" />
<asp:ImageButton id="subCatUp_btn" runat="server" AlternateText="Up" />
<asp:ImageButton id="subCatDown_btn" runat="server" AlternateText="Down" />
<asp:ImageButton id="saveSubCat_btn" runat="server" AlternateText="Keep subcategory order" /><br />
<asp:Button id="create_btn" runat="server" Text="Create menu" />
</fieldset>
</form>
</body>
</html>
