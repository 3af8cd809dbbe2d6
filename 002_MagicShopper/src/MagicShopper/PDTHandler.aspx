<%@ Page Language="C#" Inherits="MagicShopper.PDTHandler" %>
