<%@ Page Language="C#" MasterPageFile="~/MasterPage/EmployeeInformation.master" Inherits="EmployeeInformation_ViewBookedAbsenceForEmployeePortal" Title="InfoTime :: My Absence Requests" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The employee portal's twin of Admin/ViewBookedAbsences.aspx: the signed-in employee's
         (SessionUtility.EmployeeId) absence requests, filtered by status, dates and absence codes. The grid is
         bound on every request; Search goes through the two-step loading postback below. --%>
    <script type="text/javascript">
        // Search posts back once; the code then registers a script that shows divLoading, writes
        // its message into the element named by lblLoadingMessageId and posts back again with the
        // target "DoPostManuallyForMaster", on which the grid is bound.
        var lblLoadingMessageId = 'lblLoadingMessage';

        // The absence code "combo": the text box shows the ticked codes, the hidden field holds
        // their values, and the "all" box is ticked when every code is.
        function GetAbsenceCodeItems(listId) {
            var list = document.getElementById(listId);
            return list ? list.getElementsByTagName('input') : [];
        }
        function UpdateAbsenceCodeText(listId, txtId, hidId) {
            var items = GetAbsenceCodeItems(listId), texts = [], values = [], all = items.length > 0;
            for (var i = 0; i < items.length; i++) {
                if (items[i].checked) {
                    var label = document.querySelector('label[for="' + items[i].id + '"]');
                    texts.push(label ? label.innerHTML : '');
                    values.push(items[i].value);
                } else {
                    all = false;
                }
            }
            document.getElementById(txtId).value = texts.join(', ');
            document.getElementById(hidId).value = values.join(',');
            return all;
        }
        function CheckItem(allId, listId, txtId, hidId) {
            document.getElementById(allId).checked = UpdateAbsenceCodeText(listId, txtId, hidId);
        }
        function CheckAllItem(allId, listId, txtId, hidId) {
            var checkAll = document.getElementById(allId).checked, items = GetAbsenceCodeItems(listId);
            for (var i = 0; i < items.length; i++) {
                items[i].checked = checkAll;
            }
            UpdateAbsenceCodeText(listId, txtId, hidId);
        }
        function ToggleAbsenceCodeList() {
            var div = document.getElementById('divAbsenceCodeList');
            div.style.display = div.style.display == 'none' ? 'block' : 'none';
            return false;
        }
    </script>
    <h2>My absence requests</h2>
    <p>
        <a id="lnkHome" href="<%= ResolveUrl("~/EmployeeInformation.aspx") %>">My details</a>
        |
        <a id="lnkRequestAbsence" href="<%= ResolveUrl("~/AbsenceWizardForEmployeePortal.aspx") %>?Data=<%= clsQueryString.QueryStringEncode("EID=" + SessionUtility.EmployeeId.ToString() + "&ADT=" + DateTime.Today.ToShortDateString()) %>">Request absence</a>
    </p>
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
        <asp:Label ID="lblErrorMessage" runat="server" CssClass="error" />
    </p>
    <div id="divLoading" style="display: none">
        <span id="lblLoadingMessage">Please wait, loading...</span>
    </div>
    <div class="search">
        <%-- Filled by the code: "Select All" (empty value), then clsEnum.Status (1 Pending, 2 Approved, 3 Rejected). --%>
        <asp:Label ID="lblStatus" runat="server" AssociatedControlID="drpStatus" Text="Status" />
        <asp:DropDownList ID="drpStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpStatus_SelectedIndexChanged" />
        <br />
        <asp:Label ID="lblStartDate" runat="server" AssociatedControlID="txtStartDate" Text="From date" />
        <asp:TextBox ID="txtStartDate" runat="server" MaxLength="10" Width="90" />
        <ajaxToolkit:CalendarExtender ID="ceStartDate" runat="server" TargetControlID="txtStartDate" />
        <asp:Label ID="lblEndDate" runat="server" AssociatedControlID="txtEndDate" Text="To date" />
        <asp:TextBox ID="txtEndDate" runat="server" MaxLength="10" Width="90" />
        <ajaxToolkit:CalendarExtender ID="ceEndDate" runat="server" TargetControlID="txtEndDate" />
        <br />
        <asp:Label ID="lblAbsenceCode" runat="server" AssociatedControlID="txtCreatorCombo" Text="Absence codes" />
        <asp:TextBox ID="txtCreatorCombo" runat="server" Width="300" onclick="return ToggleAbsenceCodeList();" />
        <asp:HiddenField ID="hidCreatorVal" runat="server" />
        <%-- Filled by the code: every absence code (AbsenceCode / AbsenceCodeId), all ticked. --%>
        <div id="divAbsenceCodeList" style="display: none">
            <asp:CheckBox ID="chkCreatorAll" runat="server" Text="All" />
            <asp:CheckBoxList ID="chkAbsenceCode" runat="server" RepeatLayout="Table" />
        </div>
        <br />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
    </div>
    <table>
        <tr>
            <td id="tdBookingList" runat="server">
                <asp:ImageButton ID="imgBtnExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel"
                    ToolTip="Export to Excel" CausesValidation="false" OnClick="imgBtnExport_Click" />
                <%-- SetUIBySystemSettings shows 7 and 9 (hours) or 8 and 10 (days) by index: keep this order. --%>
                <asp:GridView ID="gvBookingList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                    OnRowDataBound="gvBookingList_RowDataBound" OnSorting="gvBookingList_Sorting">
                    <Columns>
                        <asp:BoundField DataField="EmployeeCode" HeaderText="Employee code" SortExpression="EmployeeCode" />
                        <asp:BoundField DataField="EmployeeName" HeaderText="Employee name" SortExpression="EmployeeName" />
                        <asp:BoundField DataField="DepartmentName" HeaderText="Department" SortExpression="DepartmentName" />
                        <asp:BoundField DataField="AbsenceCode" HeaderText="Absence code" SortExpression="AbsenceCode" />
                        <asp:BoundField DataField="AbsenceStartDate" HeaderText="Start date" SortExpression="AbsenceStartDate" DataFormatString="{0:d}" />
                        <asp:BoundField DataField="AbsenceEndDate" HeaderText="End date" SortExpression="AbsenceEndDate" DataFormatString="{0:d}" />
                        <asp:TemplateField HeaderText="Booked in days">
                            <ItemTemplate><%# IsBookedInDays(Convert.ToString(Eval("Holiday_SickDay_DisplayUnit"))) %></ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="BookedHours" HeaderText="Booked (hours)" SortExpression="BookedHours" />
                        <asp:BoundField DataField="BookedDays" HeaderText="Booked (days)" SortExpression="BookedDays" />
                        <asp:BoundField DataField="EntitlementHours" HeaderText="Entitlement (hours)" SortExpression="EntitlementHours" />
                        <asp:BoundField DataField="EntitlementDays" HeaderText="Entitlement (days)" SortExpression="EntitlementDays" />
                        <asp:BoundField DataField="Note" HeaderText="Comments" SortExpression="Note" />
                        <asp:BoundField DataField="CreatedDate" HeaderText="Requested on" SortExpression="CreatedDate" DataFormatString="{0:d}" />
                        <asp:TemplateField HeaderText="Status" SortExpression="Status">
                            <ItemTemplate><%# GetStatusTypeText(TAClientCommon.clsCheckDBNull.ToInt16(Eval("Status"))) %></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
                    </EmptyDataTemplate>
                </asp:GridView>
                <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
            </td>
        </tr>
    </table>
</asp:Content>
