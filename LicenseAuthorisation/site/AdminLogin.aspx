<%@ Page Language="C#" Inherits="AdminLogin" %>
<%@ Register Src="~/User_Controls/UCRegistration.ascx" TagPrefix="uc" TagName="UCRegistration" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign in - Time and Attendance</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <div id="header">
        <asp:Image ID="imgLogo" runat="server" ImageUrl="~/images/blank.png" AlternateText="Logo" />
        <asp:Image ID="imgResultedProduct" runat="server" ImageUrl="~/images/blank.png" AlternateText="Time and Attendance" />
        <h1>Time and Attendance</h1>
    </div>
    <div id="login">
        <h2>Sign in</h2>
        <asp:Label ID="lblHeader" runat="server" style="display: none" />
        <p>
            <asp:Label ID="lblsuccessMsg" runat="server" CssClass="message" />
        </p>
        <table>
            <tr>
                <td><asp:Label ID="lblUsername" runat="server" AssociatedControlID="txtUsername" Text="User name" /></td>
                <td>
                    <asp:TextBox ID="txtUsername" runat="server" MaxLength="100" />
                    <asp:RequiredFieldValidator ID="rfvUsername" runat="server" ControlToValidate="txtUsername"
                        ValidationGroup="Login" Display="Dynamic" ErrorMessage="Please enter user name." Text="Please enter user name." />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPassword" runat="server" AssociatedControlID="txtPassword" Text="Password" /></td>
                <td>
                    <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="100" />
                    <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword"
                        ValidationGroup="Login" Display="Dynamic" ErrorMessage="Please enter password." Text="Please enter password." />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblLanguage" runat="server" AssociatedControlID="drpLanguage" Text="Language" /></td>
                <td><asp:DropDownList ID="drpLanguage" runat="server" /></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:CheckBox ID="chkRememberMe" runat="server" Text="Remember me" />
                    <asp:CheckBox ID="chkIsMenuList" runat="server" Text="Menu list" />
                </td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnLogin" runat="server" Text="Sign in" ValidationGroup="Login" OnClick="btnLogin_Click" />
                    <asp:ImageButton ID="imgLogin" runat="server" ImageUrl="~/images/blank.png" AlternateText="Sign in"
                        ToolTip="Sign in" ValidationGroup="Login" OnClick="imgLogin_Click" />
                </td>
            </tr>
            <tr>
                <td></td>
                <td><asp:HyperLink ID="lnkForgotPassword" runat="server" NavigateUrl="~/Common/forgotpwd.aspx" Text="Forgot password?" /></td>
            </tr>
        </table>
    </div>
    <div id="registration">
        <uc:UCRegistration ID="ucRegistration1" runat="server" />
    </div>
    </form>
</body>
</html>
