<%@ Page Language="C#" MasterPageFile="~/MasterPage/EmployeeInformation.master" Inherits="EmployeeInformation" Title="InfoTime :: Employee Information" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The employee portal's home page (EmployeeInformationLogin.aspx opens it after sign-in): the signed-in
         employee's details (SessionUtility.EmployeeId; "-" for an empty value) and a page of the employee's
         leave requests, bound on every request. The code sorts by EmployeeCode until a header is clicked. --%>
    <h2>My details</h2>
    <p>
        <%-- The absence wizard lists and preselects the employee given as EID, from the date given as ADT. --%>
        <a id="lnkRequestAbsence" href="<%= ResolveUrl("~/AbsenceWizardForEmployeePortal.aspx") %>?Data=<%= clsQueryString.QueryStringEncode("EID=" + SessionUtility.EmployeeId.ToString() + "&ADT=" + DateTime.Today.ToShortDateString()) %>">Request absence</a>
        |
        <a id="lnkViewBookedAbsence" href="<%= ResolveUrl("~/Cmp_ViewBookedAbsenceForEmployeePortal.aspx") %>">View my absence requests</a>
        |
        <a id="lnkMySchedule" href="<%= ResolveUrl("~/ShiftPlannerEmployee.aspx") %>">My schedule</a>
    </p>
    <table>
        <tr>
            <td>Employee code</td>
            <td><asp:Label ID="lblEmployeeCode" runat="server" /></td>
            <td>Title</td>
            <td><asp:Label ID="lblTitle" runat="server" /></td>
        </tr>
        <tr>
            <td>First name</td>
            <td><asp:Label ID="lblFirstName" runat="server" /></td>
            <td>Middle initial</td>
            <td><asp:Label ID="lblMiddleIntial" runat="server" /></td>
        </tr>
        <tr>
            <td>Last name</td>
            <td><asp:Label ID="lblLastName" runat="server" /></td>
            <td>Card number</td>
            <td><asp:Label ID="lblCardNumber" runat="server" /></td>
        </tr>
        <tr>
            <td>Date of birth</td>
            <td><asp:Label ID="lblDateOfBirth" runat="server" /></td>
            <td>Start date</td>
            <td><asp:Label ID="lblStartDate" runat="server" /></td>
        </tr>
        <tr>
            <td>Gender</td>
            <td><asp:Label ID="lblGender" runat="server" /></td>
            <td>Marital status</td>
            <td><asp:Label ID="lblMaritalStatus" runat="server" /></td>
        </tr>
        <tr>
            <td>Children</td>
            <td><asp:Label ID="lblChildren" runat="server" /></td>
            <td>Nationality</td>
            <td><asp:Label ID="lblNationality" runat="server" /></td>
        </tr>
        <tr>
            <td>Payroll number</td>
            <td><asp:Label ID="lblPayrollNumber" runat="server" /></td>
            <td>Religion</td>
            <td><asp:Label ID="lblReligion" runat="server" /></td>
        </tr>
    </table>
    <h2>My absence requests</h2>
    <asp:GridView ID="gvBookingList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnRowDataBound="gvBookingList_RowDataBound" OnSorting="gvBookingList_Sorting">
        <Columns>
            <asp:BoundField DataField="AbsenceCode" HeaderText="Absence code" SortExpression="AbsenceCode" />
            <asp:BoundField DataField="AbsenceStartDate" HeaderText="Start date" SortExpression="AbsenceStartDate" DataFormatString="{0:d}" />
            <asp:BoundField DataField="AbsenceEndDate" HeaderText="End date" SortExpression="AbsenceEndDate" DataFormatString="{0:d}" />
            <asp:BoundField DataField="Note" HeaderText="Comments" SortExpression="Note" />
            <asp:TemplateField HeaderText="Status" SortExpression="Status">
                <%-- clsEnum.Status: 1 Pending, 2 Approved, 3 Rejected (any other value shows nothing). --%>
                <ItemTemplate><%# GetStatusTypeText(TAClientCommon.clsCheckDBNull.ToInt16(Eval("Status"))) %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="CreatedDate" HeaderText="Requested on" SortExpression="CreatedDate" DataFormatString="{0:d}" />
            <asp:TemplateField>
                <ItemTemplate>
                    <a href='<%# ResolveUrl("~/AbsenceWizardForEmployeePortal.aspx?Data=") + clsQueryString.QueryStringEncode("ID=" + Eval("AbsenceBookingHeaderRequestID")) %>'>Open</a>
                    <a target="_blank" href='<%# ResolveUrl("~/HolidayPlanningInfoPopupForEmployeePortal.aspx?Data=") + clsQueryString.QueryStringEncode("ID=" + Eval("AbsenceBookingHeaderRequestID")) %>'>Details</a>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No absence requests found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</asp:Content>
