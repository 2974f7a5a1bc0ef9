<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Maintenance_WorkingSchedule" Title="Working Rule" %>
<%@ Register Src="~/UserControl/ucWorkingschedule.ascx" TagPrefix="uc" TagName="ucWorkingschedule" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Reached from workingrulelist.aspx with Data = encoded "ID=<WorkingRuleID>" (0 for a new rule);
         the wizard control reads it. --%>
    <h2>Working rule</h2>
    <uc:ucWorkingschedule ID="ucWorkingschedule1" runat="server" />
</asp:Content>
