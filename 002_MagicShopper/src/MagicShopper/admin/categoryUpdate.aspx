<%@ Page Language="C#" Inherits="MagicShopper.updateCategory" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Edit categories</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Edit categories</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="FIELDSET1" runat="server">
<asp:Label id="message_lbl" runat="server" ForeColor="Red" /><br />
Category: <asp:DropDownList id="list_ddl" runat="server" AutoPostBack="true" /><br />
Number: <asp:TextBox id="catId_txt" runat="server" />
<asp:Button id="load_btn" runat="server" Text="Load" />
<asp:Button id="refresh_btn" runat="server" Text="Reset" /><br />
<asp:Table id="categoryEdit_tbl" runat="server">
<asp:TableRow><asp:TableCell><asp:Label id="lb1" runat="server" Text="Number:" /></asp:TableCell><asp:TableCell><asp:Label id="catId_lbl" runat="server" /></asp:TableCell></asp:TableRow>
<asp:TableRow><asp:TableCell>Name:</asp:TableCell><asp:TableCell><asp:TextBox id="catName_txt" runat="server" /></asp:TableCell></asp:TableRow>
<asp:TableRow><asp:TableCell>Suspended:</asp:TableCell><asp:TableCell><asp:CheckBox id="suspended_chb" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:Button id="update_btn" runat="server" Text="Update" />
<asp:Button id="clear_btn" runat="server" Text="Clear" />
<asp:Label id="hidden_lbl" runat="server" Visible="false" />
<asp:HyperLink id="previous_lnk" runat="server" />
<asp:HyperLink id="next_lnk" runat="server" />
</fieldset>
</form>
</body>
</html>
