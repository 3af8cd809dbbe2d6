<%@ Page Language="C#" Inherits="MagicShopper.admin.trial" %>
<html>
<head><title>MagicShopper admin: Trial</title></head>
<body>
<form id="form1" runat="server">
<h2>Trial</h2>
<asp:Label id="time_lbl" runat="server" /><br />
<asp:TextBox id="message_lbl" runat="server" TextMode="MultiLine" ReadOnly="true" Text="This is a trial licence of MagicShopper." /><br />
<asp:Button id="ok_btn" runat="server" Text="OK" />
</form>
</body>
</html>
