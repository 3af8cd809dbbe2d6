<%@ Page Language="C#" Inherits="MagicShopper.hotsellerdefault" %>
