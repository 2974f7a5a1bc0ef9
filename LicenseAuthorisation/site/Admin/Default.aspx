<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_Default" Title="Home" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Welcome</h2>
    <p>Choose a task from the menu above.</p>
</asp:Content>
