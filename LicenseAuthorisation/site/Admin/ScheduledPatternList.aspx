<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Admin_ScheduledPatternList" Title="Scheduled Patterns" %>
<%@ Register Src="~/UserControl/ucSchedulePatterns.ascx" TagPrefix="uc" TagName="ucSchedulePatterns" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened from the shift planner (ShowScheduledPatternDataPopup) with Data carrying StartDate
         and EndDate, which the control reads. --%>
    <uc:ucSchedulePatterns ID="ucSchedulePatterns1" runat="server" />
</asp:Content>
