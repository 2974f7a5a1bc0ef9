<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Maintenance_viewamenddataEmployee" Title="My Timesheet" %>
<%@ Register Src="~/UserControl/ucEmployeePager.ascx" TagPrefix="uc" TagName="ucEmployeePager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The signed-in user's own employee (SessionUtility.EmployeeId). As a popup, Data = encoded
         "IsPopup=true&WID=<working rule>&Period=<period start>" selects the rule and period. --%>
    <style type="text/css">
        .gvHide { display: none; }
        .Flaggeddatalabel { padding: 0 2px; }
    </style>
    <script type="text/javascript">
        // The amend popup (Common/manageclockingdata.aspx, Data = encoded "Date=<yyyy-MM-dd>&EId=<employee>
        // &cType=<3 actual|4 rounded>&btn=<lnkRefreshData ClientID>&btn2=<lnkCalculation_Refresh ClientID>")
        // and the clocking location (Common/ViewClockingLocation.aspx, Data = encoded "ActualClockingID=<id>")
        // are shown in the frame below.
        function OpenViewAmendPopup(url) {
            document.getElementById('ifrViewAmendPopup').src = url;
            document.getElementById('divViewAmendPopup').style.display = 'block';
            return false;
        }
        function CloseViewAmendPopup() {
            document.getElementById('divViewAmendPopup').style.display = 'none';
            document.getElementById('ifrViewAmendPopup').src = 'about:blank';
            return false;
        }
        function ShowClockingDataPage(data) {
            return OpenViewAmendPopup('<%= ResolveUrl("~/Common/manageclockingdata.aspx") %>?Data=' + data);
        }
        function ViewEmployeeLocation(data) {
            return OpenViewAmendPopup('<%= ResolveUrl("~/Common/ViewClockingLocation.aspx") %>?Data=' + data);
        }
        // Called by the amend popup once it has saved (window.parent.RefreshParentPage(btn)): closes the
        // frame and posts back the link whose ClientID it was given: btn (lnkRefreshData) rebinds,
        // btn2 (lnkCalculation_Refresh) recalculates the rule for the employee, then rebinds.
        function RefreshParentPage(btnId) {
            CloseViewAmendPopup();
            var targets = {};
            targets['<%= lnkRefreshData.ClientID %>'] = '<%= lnkRefreshData.UniqueID %>';
            targets['<%= lnkCalculation_Refresh.ClientID %>'] = '<%= lnkCalculation_Refresh.UniqueID %>';
            if (targets[btnId]) {
                __doPostBack(targets[btnId], '');
            } else if (document.getElementById(btnId)) {
                document.getElementById(btnId).click();
            }
        }
        // Called by popups that only say they are done (window.parent.Refresh()).
        function Refresh() {
            RefreshParentPage('<%= lnkRefreshData.ClientID %>');
        }
    </script>
    <h2>My timesheet</h2>
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" EnableViewState="false" />
    </p>
    <asp:HiddenField ID="hdnEmployeeId" runat="server" />
    <div class="search">
        <asp:Label ID="lblSearchWorkingRule" runat="server" AssociatedControlID="drpWorkingRules" Text="Working rule" />
        <asp:DropDownList ID="drpWorkingRules" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpWorkingRules_SelectedIndexChanged" />
        <asp:Label ID="lblSearchWorkingPeriod" runat="server" AssociatedControlID="drpWorkingPeriod" Text="Period" />
        <%-- Values: the period start dates (SelectDatePeriods' ClockingDate), text: ClockingPeriod. --%>
        <asp:DropDownList ID="drpWorkingPeriod" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
    </div>
    <asp:Panel ID="pnlViewCriteria" runat="server">
        <asp:RadioButton ID="rdoActualClocking" runat="server" GroupName="ClockingVersion" Text="Actual clockings" Checked="true"
            AutoPostBack="true" OnCheckedChanged="rdoClockingVersion_CheckedChanged" />
        <asp:RadioButton ID="rdoRoundedClocking" runat="server" GroupName="ClockingVersion" Text="Rounded clockings"
            AutoPostBack="true" OnCheckedChanged="rdoClockingVersion_CheckedChanged" />
        <asp:CheckBox ID="chkShowDeletedClockings" runat="server" Text="Show deleted clockings" AutoPostBack="true"
            OnCheckedChanged="chkShowDeletedClockings_CheckedChanged" />
        <asp:LinkButton ID="lnkCalculation_Refresh" runat="server" Text="Calculate" CausesValidation="false" OnClick="lnkCalculation_Refresh_Click" />
        <asp:LinkButton ID="lnkRefreshData" runat="server" Text="Refresh" CausesValidation="false" OnClick="lnkRefreshData_Click" />
        <asp:ImageButton ID="imgBtnExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel"
            ToolTip="Export to Excel" CausesValidation="false" OnClick="imgBtnExport_Click" />
    </asp:Panel>
    <div id="divViewAmendPopup" style="display: none">
        <iframe id="ifrViewAmendPopup" src="about:blank" width="800" height="450" frameborder="0"></iframe>
        <br />
        <a href="#" onclick="return CloseViewAmendPopup();">Close</a>
    </div>
    <table>
        <tr>
            <td id="tdViewAmendData" runat="server">
                <%-- One employee a page (PageRecord = 1). --%>
                <uc:ucEmployeePager ID="ucPager1" runat="server" PageSize="1" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
                <asp:Panel ID="pnlExportToExcel" runat="server">
                    <table class="employee">
                        <tr>
                            <td>Employee code</td>
                            <td><asp:Label ID="lblEmployeeCode" runat="server" /></td>
                            <td>Employee name</td>
                            <td><asp:Label ID="lblEmployeeName" runat="server" /></td>
                        </tr>
                        <tr>
                            <td>Clocking number</td>
                            <td><asp:Label ID="lblClockingNumber" runat="server" /></td>
                            <td>Department</td>
                            <td><asp:Label ID="lblDepartment" runat="server" /></td>
                        </tr>
                    </table>
                    <%-- The code reads the row's date from Cells[0] (column 0, hidden on screen, left out of
                         the export), shows column 3 for actual clockings and 4 to 8 for rounded ones, and
                         hides 8 (role hours) unless rosters roll: keep this order. --%>
                    <asp:GridView ID="gvViewAmendData" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvViewAmendData_RowDataBound">
                        <Columns>
                            <asp:BoundField DataField="ClockingDate" HeaderText="Clocking date" DataFormatString="{0:yyyy-MM-dd}" HeaderStyle-CssClass="gvHide" />
                            <asp:TemplateField HeaderText="Date">
                                <ItemTemplate>
                                    <%# Eval("ClockingDate", "{0:ddd dd MMM yyyy}") %>
                                    <img id="imgUpdateData" runat="server" src="~/images/blank.png" alt="Amend clockings" title="Amend clockings" />
                                    <img id="imgUpdateDataDisabled" runat="server" src="~/images/disable_edit.gif" alt="Amend clockings" visible="false" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Expected">
                                <ItemTemplate>
                                    <asp:Label ID="lblExpectedShift" runat="server" />
                                    <asp:Label ID="lblExpectedHours1" runat="server" />
                                    <asp:DataList ID="dlBookedAbsences" runat="server" RepeatLayout="Flow">
                                        <ItemTemplate>
                                            <asp:Label ID="lblAbsence" runat="server" Text='<%# GetAbsenceName(Eval("AbsenceCode"), Eval("AbsentHours"), Eval("AbsentDays")) %>' />
                                        </ItemTemplate>
                                    </asp:DataList>
                                    <asp:DataList ID="dlWarnings" runat="server" RepeatLayout="Flow" OnItemDataBound="dlWarnings_ItemDataBound">
                                        <ItemTemplate>
                                            <asp:Label ID="lblWarning" runat="server" Text='<%# Eval("ClockingDataStatus") %>' />
                                        </ItemTemplate>
                                    </asp:DataList>
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Actual clockings">
                                <ItemTemplate>
                                    <asp:DataList ID="dlActualClockingData" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"
                                        OnItemDataBound="dlClockingData_ItemDataBound">
                                        <ItemTemplate>
                                            <asp:Label ID="lblClockingData" runat="server" Text='<%# GetTimeFormat(Eval("ClockingDateTime")) %>' />
                                            <asp:Label ID="lblIsChanged" runat="server" Text="*" ToolTip="Changed" Visible="false" />
                                            <%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsDeleted")) ? "(deleted)" : "" %>
                                        </ItemTemplate>
                                    </asp:DataList>
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Rounded clockings">
                                <ItemTemplate>
                                    <asp:DataList ID="dlRoundedClockingData" runat="server" DataKeyField="RoundedClockingID" RepeatDirection="Horizontal"
                                        RepeatLayout="Flow" OnItemDataBound="dlClockingData_ItemDataBound">
                                        <ItemTemplate>
                                            <asp:LinkButton ID="lnkClockingLocation" runat="server" CausesValidation="false" Text='<%# GetTimeFormat(Eval("ClockingDateTime")) %>' />
                                            <asp:Label ID="lblIsChanged" runat="server" Text="*" ToolTip="Changed" Visible="false" />
                                        </ItemTemplate>
                                    </asp:DataList>
                                    <asp:DataList ID="dlRoundedClockingData_Shift2" runat="server" DataKeyField="RoundedClockingID" RepeatDirection="Horizontal"
                                        RepeatLayout="Flow" OnItemDataBound="dlClockingData_Shift2_ItemDataBound">
                                        <HeaderTemplate><br />Shift 2: </HeaderTemplate>
                                        <ItemTemplate>
                                            <asp:LinkButton ID="lnkClockingLocation_Shift2" runat="server" CausesValidation="false" Text='<%# GetTimeFormat(Eval("ClockingDateTime")) %>' />
                                            <asp:Label ID="lblIsChanged_Shift2" runat="server" Text="*" ToolTip="Changed" Visible="false" />
                                        </ItemTemplate>
                                    </asp:DataList>
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Worked / expected">
                                <ItemTemplate>
                                    <asp:Label ID="lblTotalWorkHours" runat="server" /> /
                                    <asp:Label ID="lblExpectedHours2" runat="server" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Paid breaks">
                                <ItemTemplate>
                                    <asp:Label ID="lblPaidBreaks" runat="server" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Time categories">
                                <ItemTemplate>
                                    <asp:GridView ID="gvCategoryHours" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                                        <Columns>
                                            <asp:BoundField DataField="CategoryName" />
                                            <asp:TemplateField>
                                                <ItemTemplate><%# clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(TAClientCommon.clsCheckDBNull.ToInt(Eval("Minutes"))), false) %></ItemTemplate>
                                            </asp:TemplateField>
                                        </Columns>
                                    </asp:GridView>
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Role hours">
                                <ItemTemplate>
                                    <asp:GridView ID="gvRoleHours" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                                        <Columns>
                                            <asp:BoundField DataField="RoleName" />
                                            <asp:TemplateField>
                                                <ItemTemplate><%# clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(TAClientCommon.clsCheckDBNull.ToInt(Eval("Minutes"))), false) %></ItemTemplate>
                                            </asp:TemplateField>
                                        </Columns>
                                    </asp:GridView>
                                </ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                    <table id="tblEmployeeSummary" runat="server">
                        <tr>
                            <th>Summary by time category</th>
                        </tr>
                        <tr>
                            <td>
                                <asp:DataList ID="dlEmployeeSummary" runat="server" OnItemDataBound="dlEmployeeSummary_ItemDataBound">
                                    <ItemTemplate>
                                        <%# Eval("CategoryName") %>:
                                        <%-- Minutes: the code turns them into hours. --%>
                                        <asp:Label ID="lblHours" runat="server" Text='<%# Eval("Minutes") %>' />
                                    </ItemTemplate>
                                </asp:DataList>
                            </td>
                        </tr>
                    </table>
                    <table id="tblEmployeeSummary_RoleHours" runat="server">
                        <tr>
                            <th>Role hours</th>
                        </tr>
                        <tr>
                            <td>
                                <asp:DataList ID="dlEmployeeSummary_RoleHours" runat="server" OnItemDataBound="dlEmployeeSummary_RoleHours_ItemDataBound">
                                    <ItemTemplate>
                                        <%# Eval("RoleName") %>:
                                        <asp:Label ID="lblRoleHours" runat="server" Text='<%# Eval("Minutes") %>' />
                                    </ItemTemplate>
                                </asp:DataList>
                            </td>
                        </tr>
                    </table>
                </asp:Panel>
                <uc:ucEmployeePager ID="ucPager" runat="server" PageSize="1" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
            </td>
        </tr>
    </table>
</asp:Content>
