<%@ Page Language="C#" Inherits="CalendarPopup.DefaultPage" %>
<html>
<head><title>Event</title></head>
<body>
<form id="form1" runat="server">
<asp:ValidationSummary id="valSummary" runat="server" />
Event name: <asp:TextBox id="txtEventName" runat="server" />
<asp:RequiredFieldValidator id="valrName" runat="server" ControlToValidate="txtEventName" ErrorMessage="Event name required." Display="None" /><br />
Event date: <asp:TextBox id="txtEventDate" runat="server" />
<asp:RequiredFieldValidator id="valrEventDate" runat="server" ControlToValidate="txtEventDate" ErrorMessage="Event date required." Display="None" />
<asp:CompareValidator id="valcDisplayStartDate" runat="server" ControlToValidate="txtEventDate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Event date must be a date." Display="None" /><br />
<asp:Button id="btnSubmit" runat="server" Text="Submit" />
<asp:Label id="lblMessage" runat="server" Visible="false" />
</form>
</body>
</html>
