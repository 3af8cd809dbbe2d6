<%@ Control Language="C#" Inherits="MagicShopper.shopMenu" %>
<img src="storeImg/header.jpg" alt="" /><br />
<img src="storeImg/headerMenu.jpg" alt="" />
<div style="background-image: url(storeImg/menuBack.jpg)"><skm:Menu id="storeMenu" runat="server" /></div>
<asp:TextBox id="search_txt" runat="server" />
<asp:LinkButton id="search_lnk" runat="server" Text="Search" />
