<%@ Page Language="C#" Inherits="MagicShopper.findForward" %>
