<%@ Page Language="C#" Inherits="EmployeeInformationLogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Employee information - sign in</title>
</head>
<body>
    <form id="form1" runat="server">
    <h1>Employee information</h1>
    <p><asp:Label ID="lblMessage" runat="server" CssClass="message" /></p>
    <table>
        <tr>
            <td><asp:Label runat="server" AssociatedControlID="txtEmployeeCode" Text="Employee code" /></td>
            <td><asp:TextBox ID="txtEmployeeCode" runat="server" MaxLength="50" />
                <asp:RequiredFieldValidator runat="server" ControlToValidate="txtEmployeeCode" Display="Dynamic" Text="Please enter employee code." /></td>
        </tr>
        <tr>
            <td><asp:Label runat="server" AssociatedControlID="txtPassword" Text="Password" /></td>
            <td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="100" />
                <asp:RequiredFieldValidator runat="server" ControlToValidate="txtPassword" Display="Dynamic" Text="Please enter password." /></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
