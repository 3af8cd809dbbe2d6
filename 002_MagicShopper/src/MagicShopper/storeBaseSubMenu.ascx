<%@ Control Language="C#" Inherits="MagicShopper.storeBaseSubMenu" %>
<skm:Menu id="baseMenu" runat="server" />
