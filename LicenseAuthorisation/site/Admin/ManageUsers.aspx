<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_ManageUsers" Title="Manage Users" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Users</h2>
    <asp:HyperLink ID="lnkAddUser" runat="server" Text="Add user" />
    <asp:GridView ID="gvUsers" runat="server" AutoGenerateColumns="false" EmptyDataText="No users.">
        <Columns>
            <asp:BoundField DataField="UserName" HeaderText="User name" />
            <asp:BoundField DataField="FirstName" HeaderText="First name" />
            <asp:BoundField DataField="LastName" HeaderText="Last name" />
            <asp:BoundField DataField="EmailAddress" HeaderText="Email" />
            <asp:CheckBoxField DataField="IsActive" HeaderText="Active" />
            <asp:HyperLinkField DataNavigateUrlFields="EditUrl" Text="Edit" HeaderText="Edit" />
        </Columns>
    </asp:GridView>
</asp:Content>
