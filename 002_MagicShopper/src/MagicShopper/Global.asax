<%@ Application Inherits="MagicShopper.Global" %>
