<%@ Page Language="C#" Inherits="MagicShopper.productUpdate" ValidateRequest="false" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Edit products</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<admin:menu id="menu" runat="server" />
<h2>Edit products</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="Fieldset1" runat="server">
<asp:Label id="message_lbl" runat="server" ForeColor="Red" /><br />
Category: <asp:DropDownList id="catList_ddl" runat="server" AutoPostBack="true" /><br />
Subcategory: <asp:DropDownList id="subCatList_ddl" runat="server" AutoPostBack="true" /><br />
Product: <asp:DropDownList id="productList_ddl" runat="server" AutoPostBack="true" /><br />
Number: <asp:TextBox id="prodId_txt" runat="server" />
<asp:Button id="load_btn" runat="server" Text="Load" />
<asp:Button id="reset_btn" runat="server" Text="Reset" /><br />
Product <asp:Label id="productId_lbl" runat="server" /> in category <asp:Label id="catId_lbl" runat="server" />,
subcategory <asp:Label id="subCatId_lbl" runat="server" />
<% if (productId_lbl.Text != "") { %><a href="viewPropertyForProduct.aspx?id=<%= productId_lbl.Text %>">Properties</a>
<a href="assignProperty.aspx?id=<%= productId_lbl.Text %>">Assign properties</a><% } %><br />
Name: <asp:TextBox id="prodName_txt" runat="server" /><br />
SKU: <asp:TextBox id="sku_txt" runat="server" /><br />
Manufacturer: <asp:TextBox id="manu_txt" runat="server" /><br />
Description: <ftb:FreeTextBox id="editor_ctrl" runat="server" /><br />
Price: <asp:TextBox id="price_txt" runat="server" /><br />
Sale price: <asp:TextBox id="salePrice_txt" runat="server" /><br />
Sale starts: <asp:TextBox id="saleStart_txt" runat="server" ReadOnly="true" /> <asp:Button id="saleStart_btn" runat="server" Text="Choose" /><br />
Sale ends: <asp:TextBox id="saleEnd_txt" runat="server" ReadOnly="true" /> <asp:Button id="endSale_btn" runat="server" Text="Choose" /><br />
<asp:Calendar id="calendar_cal" runat="server" Visible="false" />
<asp:CheckBox id="active_chb" runat="server" Text="Active" /><br />
Suspended: <asp:CheckBox id="suspended_chb" runat="server" /><br />
Image: <asp:Image id="image_img" runat="server" /> <input type="file" id="fileUpload" runat="server" /><br />
Shipping rates:<br />
<asp:Label id="ship0_lbl" runat="server" Visible="false" /> <asp:TextBox id="ship0_txt" runat="server" Visible="false" Enabled="false" /><br />
<asp:Label id="ship1_lbl" runat="server" Visible="false" /> <asp:TextBox id="ship1_txt" runat="server" Visible="false" Enabled="false" /><br />
<asp:Label id="ship2_lbl" runat="server" Visible="false" /> <asp:TextBox id="ship2_txt" runat="server" Visible="false" Enabled="false" /><br />
<asp:Label id="ship3_lbl" runat="server" Visible="false" /> <asp:TextBox id="ship3_txt" runat="server" Visible="false" Enabled="false" /><br />
<asp:Label id="hidden_lbl" runat="server" Visible="false" />
<asp:Button id="Button1" runat="server" Visible="false" />
<asp:Button id="Button2" runat="server" Visible="false" />
<asp:Button id="update_btn" runat="server" Text="Update" />
</fieldset>
</form>
</body>
</html>
