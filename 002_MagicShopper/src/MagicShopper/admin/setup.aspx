<%@ Page Language="C#" Inherits="MagicShopper.admin.setup" %>
<html>
<head><title>MagicShopper admin: Setup</title></head>
<body>
<form id="form1" runat="server">
<h2>Setup</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
Database server: <asp:TextBox id="dbserverAddress_txt" runat="server" /><br />
Database name: <asp:TextBox id="databaseName_txt" runat="server" /><br />
Database user: <asp:TextBox id="user_txt" runat="server" /><br />
Database password: <asp:TextBox id="password_txt" runat="server" TextMode="Password" /><br />
Admin e-mail: <asp:TextBox id="adminEmail_txt" runat="server" /><br />
Admin password: <asp:TextBox id="adminPass_txt" runat="server" TextMode="Password" /><br />
Secret question: <asp:TextBox id="adminSecret_txt" runat="server" /><br />
Secret answer: <asp:TextBox id="adminAnswer_txt" runat="server" /><br />
<asp:Button id="submit_btn" runat="server" Text="Submit" />
<div id="confirm" runat="server">A shop is already installed in this database. Re-install it (its tables are dropped)?
<asp:Button id="confirm_btn" runat="server" Text="Confirm" /></div>
</form>
</body>
</html>
