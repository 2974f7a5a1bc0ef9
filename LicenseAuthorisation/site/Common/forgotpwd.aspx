<%@ Page Language="C#" Inherits="Common_forgotpwd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Forgot password - Time and Attendance</title>
</head>
<body>
    <form id="form1" runat="server">
    <div id="forgotpassword">
        <h2>Forgot password</h2>
        <p>Enter your user name and your password will be sent to your email address.</p>
        <p>
            <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
            <asp:Label ID="lblsuccessMail" runat="server" CssClass="message" />
        </p>
        <asp:Label ID="lblUserName" runat="server" AssociatedControlID="txtUserName" Text="User name" />
        <asp:TextBox ID="txtUserName" runat="server" MaxLength="100" />
        <asp:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="txtUserName"
            Display="Dynamic" ErrorMessage="Please enter user name." Text="Please enter user name." />
        <asp:Button ID="btnSend" runat="server" Text="Send" OnClick="btnSend_Click" />
        <p>
            <asp:HyperLink ID="lnkSignIn" runat="server" NavigateUrl="~/AdminLogin.aspx" Text="Back to sign in" />
        </p>
    </div>
    </form>
</body>
</html>
