<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_MyLicense" Title="My License" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Licence details</h2>
    <table>
        <tr>
            <td>Company name</td>
            <td><asp:TextBox ID="txtCompanyName" runat="server" ReadOnly="true" /></td>
        </tr>
        <tr>
            <td>Customer code</td>
            <td><asp:TextBox ID="txtCustomerCode" runat="server" ReadOnly="true" /></td>
        </tr>
        <tr>
            <td>Customer name</td>
            <td><asp:TextBox ID="txtCustomerName" runat="server" ReadOnly="true" /></td>
        </tr>
        <tr>
            <td>Website</td>
            <td><asp:TextBox ID="txtWebsite" runat="server" ReadOnly="true" /></td>
        </tr>
        <tr>
            <td>Email</td>
            <td><asp:TextBox ID="txtEmail" runat="server" ReadOnly="true" /></td>
        </tr>
        <tr>
            <td>Number of employees</td>
            <td><asp:TextBox ID="txtNoOfEmployee" runat="server" ReadOnly="true" /></td>
        </tr>
        <tr>
            <td>Registration date</td>
            <td><asp:TextBox ID="txtRegistrationDate" runat="server" ReadOnly="true" /></td>
        </tr>
        <tr>
            <td>Key 1</td>
            <td><asp:TextBox ID="txtKey1" runat="server" ReadOnly="true" /></td>
        </tr>
        <tr>
            <td>Licence type</td>
            <td><asp:TextBox ID="txtType" runat="server" ReadOnly="true" /></td>
        </tr>
        <tr id="trExpiry" runat="server">
            <td>Number of days / expiry date</td>
            <td>
                <asp:TextBox ID="txtNoOfDays" runat="server" ReadOnly="true" />
                <asp:TextBox ID="txtExpiredDate" runat="server" ReadOnly="true" />
            </td>
        </tr>
    </table>
</asp:Content>
