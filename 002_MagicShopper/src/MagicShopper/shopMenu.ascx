<%@ Control Language="C#" Inherits="MagicShopper.shopMenu" %>
<skm:Menu id="storeMenu" runat="server" />
<asp:TextBox id="search_txt" runat="server" />
<asp:LinkButton id="search_lnk" runat="server" Text="Search" />
