<%@ Page Language="C#" Inherits="MagicShopper.Find" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Find</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2><asp:Label id="find_lbl" runat="server" /></h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<fieldset id="property_fs" runat="server">
<asp:Label id="label_txt" runat="server" />: <asp:TextBox id="find_txt" runat="server" />
<asp:Button id="find_Btn" runat="server" Text="Find" />
<asp:Label id="notFind_lbl" runat="server" />
<asp:Table id="find_Tbl" runat="server" />
</fieldset>
</form>
</body>
</html>
