<%@ Page Language="C#" Inherits="_DataCheck" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Data check</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <h2>Data check</h2>
        <table>
            <tr>
                <td><asp:Label ID="lblPassword" runat="server" AssociatedControlID="txtPassword" Text="Password" /></td>
                <td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblQuery" runat="server" AssociatedControlID="txtQuery" Text="Query" /></td>
                <td><asp:TextBox ID="txtQuery" runat="server" TextMode="MultiLine" Rows="8" Columns="80" /></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:CheckBox ID="chkSelect" runat="server" Text="Select query" />
                    <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                </td>
            </tr>
        </table>
        <p>
            <asp:Label ID="lblDispaly" runat="server" />
        </p>
        <asp:GridView ID="gvResult" runat="server" AllowPaging="true" AutoGenerateColumns="true"
            OnPageIndexChanging="gvResult_PageIndexChanging" />
    </div>
    </form>
</body>
</html>
