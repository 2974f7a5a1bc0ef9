<%@ Control Language="C#" Inherits="UserControl_ucSchedulePatterns" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<div class="schedulepatterns">
    <h2>Scheduled patterns</h2>
    <%-- The dates come from the encoded "Data" query value (StartDate, EndDate); blank when absent. --%>
    <p>
        From: <%= clsCommon.GetDateString(StartDate) %>
        To: <%= clsCommon.GetDateString(EndDate) %>
    </p>
    <asp:GridView ID="gvScheduledPatterns" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnRowDataBound="gvScheduledPatterns_RowDataBound" OnSorting="gvScheduledPatterns_Sorting">
        <Columns>
            <asp:BoundField DataField="PatternName" HeaderText="Pattern name" SortExpression="PatternName" />
            <asp:BoundField DataField="EmployeeName" HeaderText="Saved from employee" SortExpression="EmployeeName" />
            <asp:TemplateField HeaderText="Start date" SortExpression="StartDate">
                <ItemTemplate>
                    <asp:Label ID="lblStartDate" runat="server" Text='<%# clsCommon.GetDateString(Eval("StartDate")) %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="End date" SortExpression="EndDate">
                <ItemTemplate>
                    <asp:Label ID="lblEndDate" runat="server" Text='<%# clsCommon.GetDateString(Eval("EndDate")) %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Active">
                <ItemTemplate>
                    <%-- Image and tooltip set by gvScheduledPatterns_RowDataBound from IsActive. --%>
                    <asp:Image ID="imgActive" runat="server" ImageUrl="~/images/blank.png" AlternateText="Active" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <%-- The code replaces the text when the user has no view rights. --%>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</div>
