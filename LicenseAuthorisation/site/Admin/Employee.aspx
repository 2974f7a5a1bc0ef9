<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_Employee" Title="Add/Edit Employee" %>
<%@ Register Src="~/UserControl/ucEmployee.ascx" TagPrefix="uc" TagName="ucEmployee" %>
<%-- Reached from ManageEmployee.aspx as Employee.aspx?Data=<encoded "ID=n">, ID=0 for a new employee. --%>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Add/Edit Employee</h2>
    <uc:ucEmployee ID="ucEmployee1" runat="server" />
</asp:Content>
