<%@ Control Language="C#" Inherits="UserControl_ucEmployeePatterns" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<div class="employeepatterns">
    <h2>Employee patterns</h2>
    <p>
        Employee: <asp:Label ID="lblEmployeeName" runat="server" />
        From: <asp:Label ID="lblFromDate" runat="server" />
        To: <asp:Label ID="lblToDate" runat="server" />
    </p>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <h3>Scheduled patterns</h3>
    <asp:GridView ID="gvScheduledPatterns" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="SchedulePatternID" OnRowDataBound="gvScheduledPatterns_RowDataBound"
        OnSorting="gvScheduledPatterns_Sorting" OnRowCommand="gvScheduledPatterns_RowCommand">
        <Columns>
            <asp:BoundField DataField="PatternName" HeaderText="Pattern name" SortExpression="PatternName" />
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
                    <asp:Image ID="imgActive" runat="server" ImageUrl="~/images/blank.png" AlternateText="Active" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate>
                    <asp:ImageButton ID="lnkDeleteUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="deleteItem" CommandArgument='<%# Eval("SchedulePatternID") %>' CausesValidation="false"
                        OnClientClick="return confirm('Are you sure you want to delete this scheduled pattern?');" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPagerScheduled" runat="server" OnOnPageIndexChange="ucPagerScheduled_OnPageIndexChange" />
    <h3>Applied patterns</h3>
    <asp:GridView ID="gvAppliedPattern" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="AppliedPatternID" OnRowDataBound="gvAppliedPattern_RowDataBound"
        OnSorting="gvAppliedPattern_Sorting" OnRowCommand="gvAppliedPattern_RowCommand">
        <Columns>
            <asp:BoundField DataField="PatternName" HeaderText="Pattern name" SortExpression="PatternName" />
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
                    <asp:Image ID="imgActive" runat="server" ImageUrl="~/images/blank.png" AlternateText="Active" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate>
                    <asp:ImageButton ID="lnkDeleteUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="deleteItem" CommandArgument='<%# Eval("AppliedPatternID") %>' CausesValidation="false"
                        OnClientClick="return confirm('Are you sure you want to delete this applied pattern?');" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPagerApplied" runat="server" OnOnPageIndexChange="ucPagerApplied_OnPageIndexChange" />
</div>
