<%@ Control Language="C#" Inherits="MagicShopper.admin.adminMenu" %>
<skm:Menu id="adminMenuBar" runat="server" />
