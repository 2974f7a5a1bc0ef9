<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_PayrollCalendar" Title="Payroll Calendar" %>
<%@ Register Src="~/UserControl/ucPayrollCalendar.ascx" TagPrefix="uc" TagName="ucPayrollCalendar" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:ucPayrollCalendar ID="ucPayrollCalendar1" runat="server" />
</asp:Content>
