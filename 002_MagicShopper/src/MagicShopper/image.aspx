<%@ Page Language="C#" Inherits="MagicShopper.image" %>
<html>
<head><title>MagicShopper: Image</title></head>
<body>
<asp:Image id="img" runat="server" />
</body>
</html>
