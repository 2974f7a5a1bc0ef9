<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_EmployeeLeaveRequests" Title="Leave Requests" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The employees' pending leave requests (stored by the employee portal's BookingForLeaveRequest),
         for the signed-in user's employees. The code-behind has no logic: the list comes from
         DAL.clsAbsenceBookingsDAL.SelectPendingLeaveRequests(userId) through the data source below.
         Each request opens in AbsenceWizard.aspx with Data = encoded "AbsenceBookingHeaderRequestID=<id>",
         which loads the request at step 3 so that it can be booked. --%>
    <h2>Leave requests</h2>
    <asp:ObjectDataSource ID="odsLeaveRequests" runat="server" TypeName="DAL.clsAbsenceBookingsDAL"
        SelectMethod="SelectPendingLeaveRequests">
        <SelectParameters>
            <asp:SessionParameter Name="userId" SessionField="UserID" Type="Decimal" DefaultValue="0" />
        </SelectParameters>
    </asp:ObjectDataSource>
    <%-- Dates in the date culture of the system settings (clsCommon.GetFormatedDate). --%>
    <asp:GridView ID="gvLeaveRequests" runat="server" AutoGenerateColumns="false" DataSourceID="odsLeaveRequests"
        DataKeyNames="AbsenceBookingHeaderRequestID">
        <Columns>
            <asp:BoundField DataField="EmployeeCode" HeaderText="Employee code" />
            <asp:BoundField DataField="EmployeeName" HeaderText="Employee name" />
            <asp:BoundField DataField="AbsenceCode" HeaderText="Absence code" />
            <asp:TemplateField HeaderText="Start date">
                <ItemTemplate><%# Eval("AbsenceStartDate") is DateTime ? global::clsCommon.GetFormatedDate((DateTime)Eval("AbsenceStartDate")) : "" %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="End date">
                <ItemTemplate><%# Eval("AbsenceEndDate") is DateTime ? global::clsCommon.GetFormatedDate((DateTime)Eval("AbsenceEndDate")) : "" %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Note" HeaderText="Comment" />
            <asp:TemplateField HeaderText="Requested on">
                <ItemTemplate><%# Eval("CreatedDate") is DateTime ? global::clsCommon.GetFormatedDate((DateTime)Eval("CreatedDate")) : "" %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <a href='<%# "AbsenceWizard.aspx?Data=" + global::clsQueryString.QueryStringEncode("AbsenceBookingHeaderRequestID=" + Eval("AbsenceBookingHeaderRequestID")) %>'>Open</a>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>No pending leave requests.</EmptyDataTemplate>
    </asp:GridView>
</asp:Content>
