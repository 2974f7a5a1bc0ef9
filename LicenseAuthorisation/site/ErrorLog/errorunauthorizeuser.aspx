<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="client_ErrorUnAuthorizeUser" Title="Error unauthorized user" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Access denied</h2>
    <p>
        <asp:Label ID="lblUserInsufficientPrivileges" runat="server" />
    </p>
</asp:Content>
