<%@ Page Language="C#" Inherits="MagicShopper.pic" %>
<html>
<head><title>MagicShopper: Image</title></head>
<body>
<asp:Literal id="litImagePanel" runat="server" />
</body>
</html>
