<%@ Page Language="C#" Inherits="MagicShopper.productCreate" ValidateRequest="false" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: New product</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<admin:menu id="menu" runat="server" />
<h2>New product</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<ew:PopupWin id="popup" runat="server" />
<fieldset id="product_fs" runat="server">
<asp:Label id="prodId_lbl" runat="server" />
Category: <asp:DropDownList id="catList_ddl" runat="server" AutoPostBack="true" /><br />
Subcategory: <asp:DropDownList id="subCatList_ddl" runat="server" AutoPostBack="true" /><br />
Name: <asp:TextBox id="prodName_txt" runat="server" /><br />
SKU: <asp:TextBox id="sku_txt" runat="server" /><br />
Manufacturer: <asp:TextBox id="manu_txt" runat="server" /><br />
Description: <ftb:FreeTextBox id="editor_ctrl" runat="server" /><br />
Price: <asp:TextBox id="price_txt" runat="server" /><br />
<asp:CheckBox id="active_chb" runat="server" Text="Active" /><br />
Image: <input type="file" id="fileUpload" runat="server" /><br />
Shipping rates:<br />
<asp:Label id="ship0_lbl" runat="server" Visible="false" /> <asp:TextBox id="ship0_txt" runat="server" Visible="false" /><br />
<asp:Label id="ship1_lbl" runat="server" Visible="false" /> <asp:TextBox id="ship1_txt" runat="server" Visible="false" /><br />
<asp:Label id="ship2_lbl" runat="server" Visible="false" /> <asp:TextBox id="ship2_txt" runat="server" Visible="false" /><br />
<asp:Label id="ship3_lbl" runat="server" Visible="false" /> <asp:TextBox id="ship3_txt" runat="server" Visible="false" /><br />
<span id="assign_lbl" runat="server"></span>
<asp:DataGrid id="property_dg" runat="server" />
<asp:Button id="btnSubmit" runat="server" Text="Create" />
</fieldset>
</form>
</body>
</html>
