<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMasterForEmployeeInformation.master" Inherits="HolidayPlanningInfoPopupForEmployeePortal" Title="Leave Request Details" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The employee portal's twin of Admin/HolidayPlanningInfoPopup.aspx: shows one of the signed-in
         employee's leave requests, opened (in a frame or a window) with Data = encoded
         "ID=<AbsenceBookingHeaderRequestID>". Close calls the opener's CloseHolidayPlanningInfoPopup()
         or ClosePopup() when it has one, else closes the window. --%>
    <h2>Leave request details</h2>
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
            <td>Requested on</td>
            <td><asp:Label ID="lblCreatedDate" runat="server" /></td>
        </tr>
        <tr>
            <td>Status</td>
            <td><asp:Label ID="lblStatus" runat="server" /></td>
        </tr>
    </table>
    <p>
        <a href="#" onclick="var p = window.parent; if (p && p != window && p.CloseHolidayPlanningInfoPopup) { p.CloseHolidayPlanningInfoPopup(); } else if (p && p != window && p.ClosePopup) { p.ClosePopup(); } else { window.close(); } return false;">Close</a>
    </p>
</asp:Content>
