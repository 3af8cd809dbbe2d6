<%@ Page Language="C#" Inherits="MagicShopper.subCatProducts" %>
<%@ Register TagPrefix="shop" TagName="menu" Src="shopMenu.ascx" %>
<%@ Register TagPrefix="shop" TagName="baseMenu" Src="storeBaseSubMenu.ascx" %>
<html>
<head><title>MagicShopper: Products</title><link rel="stylesheet" type="text/css" href="styles/shopper.css" /><%= System.IO.File.ReadAllText(com.dravirio.ECommerceApi.Constants.ECommConstant.METADATA_FILE) %></head>
<body>
<form id="form1" runat="server">
<shop:menu id="menu" runat="server" />
<h2><asp:Label id="subCatHeader_lbl" runat="server" /></h2>
<asp:Label id="Label1" runat="server" Text="Sort by" />
<asp:DropDownList id="sortBy_ddl" runat="server">
<asp:ListItem Value="prodName">Name</asp:ListItem>
<asp:ListItem Value="prodPrice">Price</asp:ListItem>
</asp:DropDownList>
<asp:Label id="Label2" runat="server" Text="Order" />
<asp:DropDownList id="sortOrder_ddl" runat="server">
<asp:ListItem Value="ASC">Ascending</asp:ListItem>
<asp:ListItem Value="DESC">Descending</asp:ListItem>
</asp:DropDownList>
<asp:Button id="reorder_btn" runat="server" Text="Sort" /><br />
<asp:LinkButton id="prev_lnk" runat="server" Text="Previous" /> <asp:LinkButton id="next_lnk" runat="server" Text="Next" />
<asp:DataList id="searchList_dl" runat="server" RepeatColumns='<%# NumberOfColumns %>' RepeatDirection="Horizontal">
<ItemTemplate>
<a href='product1.aspx?id=<%# DataBinder.Eval(Container.DataItem, "id") %>'><img src='<%# DataBinder.Eval(Container.DataItem, "thumbPicFullPath") %>' alt="" /><br />
<%# DataBinder.Eval(Container.DataItem, "name") %></a><br />
<asp:Label id="price_lbl" runat="server" /> <asp:Label id="salePrice_lbl" runat="server" />
</ItemTemplate>
</asp:DataList>
<asp:LinkButton id="prevBtm_lnk" runat="server" Text="Previous" /> <asp:LinkButton id="nextBtm_lnk" runat="server" Text="Next" />
<shop:baseMenu id="footer" runat="server" />
</form>
</body>
</html>
