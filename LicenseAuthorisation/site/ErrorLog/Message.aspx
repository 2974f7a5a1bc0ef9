<%@ Page Language="C#" MasterPageFile="~/MasterPage/CommonMaster.master" Inherits="ErrorLog_Message" Title="Error" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Sorry, something went wrong</h2>
    <p>An error occurred while processing your request. Please try again, or contact your administrator if the problem continues.</p>
</asp:Content>
