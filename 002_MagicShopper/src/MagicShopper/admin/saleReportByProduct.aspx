<%@ Page Language="C#" Inherits="MagicShopper.admin.saleReportByProduct" %>
<%@ Register TagPrefix="admin" TagName="menu" Src="adminMenu.ascx" %>
<html>
<head><title>MagicShopper admin: Sales by product</title></head>
<body>
<form id="form1" runat="server">
<admin:menu id="menu" runat="server" />
<h2>Sales by product</h2>
<maverick:DynaValidator id="dynaValidator" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
From: <asp:TextBox id="from_txt" runat="server" /> <asp:Button id="from_btn" runat="server" Text="Pick" /><br />
To: <asp:TextBox id="to_txt" runat="server" /> <asp:Button id="to_btn" runat="server" Text="Pick" /><br />
<asp:Calendar id="date_cal" runat="server" Visible="false" />
<asp:Button id="report_btn" runat="server" Text="Report" />
<asp:Button id="export_btn" runat="server" Text="Export to Excel" />
<asp:DataGrid id="salesGrid_dg" runat="server" />
</form>
</body>
</html>
