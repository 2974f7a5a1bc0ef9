<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Admin_HolidayPlanningInfoPopup" Title="Booking Details" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened in a frame by the leave planner (Admin/HolidayPlanner.aspx) when a booked day is
         clicked, with Data = encoded "ID=<AbsenceBookingID>"; the planner defines
         CloseHolidayPlanningInfoPopup(). --%>
    <h2>Booking details</h2>
    <table>
        <tr>
            <td>Employee code</td>
            <td><asp:Label ID="lblEmployeeCode" runat="server" /></td>
        </tr>
        <tr>
            <td>Absence code</td>
            <td><asp:Label ID="lblAbsenceCode" runat="server" /></td>
        </tr>
        <tr>
            <td>Start date</td>
            <td><asp:Label ID="lblAbsenceStartDate" runat="server" /></td>
        </tr>
        <tr>
            <td>End date</td>
            <td><asp:Label ID="lblAbsenceEndDate" runat="server" /></td>
        </tr>
        <tr>
            <td>Time</td>
            <td><asp:Label ID="lblAbsenceTime" runat="server" /></td>
        </tr>
        <tr>
            <td>Comments</td>
            <td><asp:Label ID="lblComments" runat="server" /></td>
        </tr>
        <tr>
            <td>Booked on</td>
            <td><asp:Label ID="lblCreatedDate" runat="server" /></td>
        </tr>
    </table>
    <p>
        <a href="#" onclick="if (window.parent && window.parent != window && window.parent.CloseHolidayPlanningInfoPopup) { window.parent.CloseHolidayPlanningInfoPopup(); } else { window.close(); } return false;">Close</a>
    </p>
</asp:Content>
