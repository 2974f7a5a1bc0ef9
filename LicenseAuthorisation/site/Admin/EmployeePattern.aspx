<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Admin_EmployeePattern" Title="Employee Patterns" %>
<%@ Register Src="~/UserControl/ucEmployeePatterns.ascx" TagPrefix="uc" TagName="ucEmployeePatterns" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened from the shift planner (ShowEmployeePatternDataPopup) with Data carrying
         StartDate, EndDate, EmployeeID and EmpName, which the control reads. --%>
    <uc:ucEmployeePatterns ID="ucEmployeePatterns1" runat="server" />
</asp:Content>
