<%@ Page Language="C#" Inherits="MagicShopper.admin.ftb_imagegallery" %>
<html>
<head><title>MagicShopper admin: Image gallery</title></head>
<body>
</body>
</html>
