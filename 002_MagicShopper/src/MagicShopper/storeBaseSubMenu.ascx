<%@ Control Language="C#" Inherits="MagicShopper.storeBaseSubMenu" %>
<img src="storeImg/footerMenu.jpg" alt="" />
<skm:Menu id="baseMenu" runat="server" />
