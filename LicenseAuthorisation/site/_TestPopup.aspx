<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMasterForEmployeeInformation.master" Inherits="_TestPopup" Title="Test Popup" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- A test popup: shows the plain (not encoded) query values ID and DATE. The list posts back to
         ddlTest_SelectedIndexChanged, which does nothing. --%>
    <h2>Test popup</h2>
    <table>
        <tr>
            <td>ID</td>
            <td><asp:Label ID="lblId" runat="server" /></td>
        </tr>
        <tr>
            <td>Date</td>
            <td><asp:Label ID="lblDate" runat="server" /></td>
        </tr>
    </table>
    <p>
        <asp:DropDownList ID="ddlTest" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTest_SelectedIndexChanged">
            <asp:ListItem Value="1" Text="Test 1" />
            <asp:ListItem Value="2" Text="Test 2" />
        </asp:DropDownList>
    </p>
    <p>
        <a href="#" onclick="var p = window.parent; if (p && p != window && p.ClosePopup) { p.ClosePopup(); } else { window.close(); } return false;">Close</a>
    </p>
</asp:Content>
