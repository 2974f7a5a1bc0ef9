<%@ Control Language="C#" Inherits="UserControl_ucWhoIsClockedIn" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<%-- The employees clocked in now (clsEmployeeDAL.SelectWhoIsClockedIn, one page of up to 10000 rows),
     bound again on every request; the list refreshes itself every minute through tkwhoclockedin. --%>
<script type="text/javascript">
    // Posts the hidden refresh link back once a minute: its handler, tkwhoclockedin_Tick, rebinds the list.
    setTimeout(function () {
        var span = document.getElementById('spnWhoIsClockedInRefresh');
        var links = span ? span.getElementsByTagName('a') : [];
        if (links.length > 0) {
            links[0].click();
        }
    }, 60000);
</script>
<div class="whoisclockedin">
    <div class="search">
        <asp:Label ID="lblDepartmentSearch" runat="server" AssociatedControlID="ddlDepartmentSearch" Text="Department" />
        <asp:DropDownList ID="ddlDepartmentSearch" runat="server" AutoPostBack="true"
            OnSelectedIndexChanged="ddlDepartmentSearch_SelectedIndexChanged" />
        <asp:ImageButton ID="imgBtnExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel"
            ToolTip="Export to Excel" CausesValidation="false" OnClick="imgBtnExport_Click" />
        <asp:HyperLink ID="lnkViewMap" runat="server" NavigateUrl="~/Admin/WhosInPopup.aspx" Target="_blank" Text="View map" />
        <span id="spnWhoIsClockedInRefresh">
            <asp:LinkButton ID="tkwhoclockedin" runat="server" Text="Refresh" CausesValidation="false" OnClick="tkwhoclockedin_Tick" />
        </span>
    </div>
    <asp:GridView ID="gvEmployeeList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="gvEmployeeList_Sorting">
        <Columns>
            <asp:BoundField DataField="EmployeeCode" HeaderText="Employee code" SortExpression="EmployeeCode" />
            <asp:BoundField DataField="EmployeeName" HeaderText="Employee name" SortExpression="EmployeeName" />
            <asp:BoundField DataField="ClockingNumber" HeaderText="Clocking number" SortExpression="ClockingNumber" />
            <asp:BoundField DataField="DepartmentName" HeaderText="Department" SortExpression="DepartmentName" />
            <asp:BoundField DataField="ClockingDateTime" HeaderText="Clocked in at" SortExpression="ClockingDateTime"
                DataFormatString="{0:g}" HtmlEncode="false" />
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No employee is clocked in." />
        </EmptyDataTemplate>
    </asp:GridView>
    <%-- The code binds every row on one page, so this pager is not shown; it keeps ucPager_OnPageIndexChange wired. --%>
    <uc:ucPager ID="ucPager" runat="server" Visible="false" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</div>
