<%@ Control Language="C#" Inherits="UserControl_ucWorkingschedule" %>
<script type="text/javascript">
    // Called by the code's startup scripts to put the cursor on the step just shown.
    function SetControlFocus(id) {
        var element = document.getElementById(id);
        if (element) { element.focus(); }
    }

    // The break ('B') and overtime option ('O') popups read an encoded "Data" query value that only
    // the server can make. Each grid row (and each "Add" button) registers here the encoded value of
    // the plain query string that the code hands to ShowPopupPage.
    var workingRulePopupData = {};
    function SetPopupData(type, query, data) {
        workingRulePopupData[type + '|' + query] = data;
    }
    SetPopupData('B', 'ADD', '<%= global::clsQueryString.QueryStringEncode("ID=0&IND=0") %>');
    SetPopupData('O', 'ADD', '<%= global::clsQueryString.QueryStringEncode("PCType=" + ddlPayrollCalendarType.SelectedValue + "&ID=0&IND=0") %>');

    // The rows' edit buttons call this (gvBreaks_RowDataBound, gvOvertimeOptions_RowDataBound):
    // 'B' opens Common/ManageWorkingRuleBreak1.aspx, 'O' Common/ManageWorkingRuleOvertimeOptions.aspx,
    // in the frame below.
    function ShowPopupPage(query, type) {
        var page = type == 'B'
            ? '<%= ResolveUrl("~/Common/ManageWorkingRuleBreak1.aspx") %>'
            : '<%= ResolveUrl("~/Common/ManageWorkingRuleOvertimeOptions.aspx") %>';
        var data = workingRulePopupData[type + '|' + query];
        document.getElementById('ifrWorkingRulePopup').src = page + (data ? '?Data=' + data : '');
        document.getElementById('divWorkingRulePopup').style.display = 'block';
        return false;
    }

    function ClosePopupPage() {
        document.getElementById('divWorkingRulePopup').style.display = 'none';
        document.getElementById('ifrWorkingRulePopup').src = 'about:blank';
    }

    // Called by the popups when they have saved into the session (window.parent.Refresh()): close the
    // popup and post back through lnkRefreshData so that the grids show the session sets again.
    function Refresh() {
        ClosePopupPage();
        __doPostBack('<%= lnkRefreshData.UniqueID %>', '');
    }
</script>
<div class="workingschedule">
    <%-- Five steps; the code enables and selects them by index (Tabs[0] to Tabs[4]): keep this order. --%>
    <ajaxToolkit:TabContainer ID="tcAbsenceWizard" runat="server">
        <ajaxToolkit:TabPanel ID="tpSelectPayrollPeriod" runat="server" HeaderText="1. Payroll period">
            <ContentTemplate>
                <asp:Panel ID="pnlPayrollPeriod" runat="server">
                    <asp:ValidationSummary ID="vsPayrollPeriod" runat="server" CssClass="error" ValidationGroup="vgPayrollPeriod" />
                    <table>
                        <tr>
                            <td><asp:Label ID="lblWorkingScheduleName" runat="server" AssociatedControlID="txtWorkingScheduleName" Text="Working rule name" /></td>
                            <td>
                                <asp:TextBox ID="txtWorkingScheduleName" runat="server" MaxLength="100" />
                                <asp:RequiredFieldValidator ID="rfvWorkingScheduleName" runat="server" ControlToValidate="txtWorkingScheduleName"
                                    ErrorMessage="Enter the working rule name." Text="*" Display="Dynamic" ValidationGroup="vgPayrollPeriod" />
                            </td>
                        </tr>
                        <tr>
                            <td><asp:Label ID="lblPayrollCalendarType" runat="server" AssociatedControlID="ddlPayrollCalendarType" Text="Payroll period type" /></td>
                            <td>
                                <%-- Filled by the code: "Select Type" (empty value), then the PayrollCalendarType values. --%>
                                <asp:DropDownList ID="ddlPayrollCalendarType" runat="server" />
                                <asp:RequiredFieldValidator ID="rfvPayrollCalendarType" runat="server" ControlToValidate="ddlPayrollCalendarType"
                                    InitialValue="" ErrorMessage="Select the payroll period type." Text="*" Display="Dynamic" ValidationGroup="vgPayrollPeriod" />
                            </td>
                        </tr>
                        <tr>
                            <td><asp:Label ID="lblStartDate" runat="server" AssociatedControlID="txtStartDate" Text="Start date" /></td>
                            <td>
                                <%-- Read-only (the code adds the attribute): chosen through the calendar. --%>
                                <asp:TextBox ID="txtStartDate" runat="server" MaxLength="10" />
                                <ajaxToolkit:CalendarExtender ID="ceStartDate" runat="server" TargetControlID="txtStartDate" />
                                <asp:RequiredFieldValidator ID="rfvStartDate" runat="server" ControlToValidate="txtStartDate"
                                    ErrorMessage="Select the start date." Text="*" Display="Dynamic" ValidationGroup="vgPayrollPeriod" />
                            </td>
                        </tr>
                        <tr>
                            <td><asp:Label ID="lblComment" runat="server" AssociatedControlID="txtComment" Text="Comment" /></td>
                            <td><asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></td>
                        </tr>
                    </table>
                    <asp:Button ID="btnNext1" runat="server" Text="Next" ValidationGroup="vgPayrollPeriod" OnClick="btnNext1_Click" />
                    <asp:Button ID="btnCancel1" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel1_Click" />
                </asp:Panel>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpRoundingZones" runat="server" HeaderText="2. Rounding zones">
            <ContentTemplate>
                <%-- All lists are filled by the code with whole minutes (0-60; the round zones 0-120). --%>
                <table>
                    <tr>
                        <th></th>
                        <th>IN rounding</th>
                        <th>IN grace</th>
                        <th>OUT rounding</th>
                        <th>OUT grace</th>
                    </tr>
                    <tr>
                        <td>Before shift</td>
                        <td><asp:DropDownList ID="drpBeforeShiftINClockingRounding" runat="server" /></td>
                        <td><asp:DropDownList ID="drpBeforeShiftINGraceMinutes" runat="server" /></td>
                        <td><asp:DropDownList ID="drpBeforeShiftOUTClockingRounding" runat="server" /></td>
                        <td><asp:DropDownList ID="drpBeforeShiftOUTGraceMinutes" runat="server" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblRoundForwardZone" runat="server" AssociatedControlID="drpRoundForwardZone" Text="Round forward zone (minutes)" /></td>
                        <td colspan="4"><asp:DropDownList ID="drpRoundForwardZone" runat="server" /></td>
                    </tr>
                    <tr>
                        <td>During shift</td>
                        <td><asp:DropDownList ID="drpDuringINClockingRounding" runat="server" /></td>
                        <td><asp:DropDownList ID="drpDuringINGraceMinutes" runat="server" /></td>
                        <td><asp:DropDownList ID="drpDuringOUTClockingRounding" runat="server" /></td>
                        <td><asp:DropDownList ID="drpDuringOUTGraceMinutes" runat="server" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblRoundBackZone" runat="server" AssociatedControlID="drpRoundBackZone" Text="Round back zone (minutes)" /></td>
                        <td colspan="4"><asp:DropDownList ID="drpRoundBackZone" runat="server" /></td>
                    </tr>
                    <tr>
                        <td>After shift</td>
                        <td><asp:DropDownList ID="drpAfterShiftINClockingRounding" runat="server" /></td>
                        <td><asp:DropDownList ID="drpAfterShiftINGraceMinutes" runat="server" /></td>
                        <td><asp:DropDownList ID="drpAfterShiftOUTClockingRounding" runat="server" /></td>
                        <td><asp:DropDownList ID="drpAfterShiftOUTGraceMinutes" runat="server" /></td>
                    </tr>
                </table>
                <asp:CheckBox ID="chkUseAfterShiftForUnScheduled" runat="server" Text="Use the after-shift zone for unscheduled clockings" />
                <br />
                <asp:Button ID="btnPrevious2" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious2_Click" />
                <asp:Button ID="btnNext2" runat="server" Text="Next" ValidationGroup="vgRoundingZones" OnClick="btnNext2_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpDayStarts" runat="server" HeaderText="3. Day starts">
            <ContentTemplate>
                <asp:ValidationSummary ID="vsDayStarts" runat="server" CssClass="error" ValidationGroup="vgDayStarts" />
                <table>
                    <tr>
                        <td><asp:Label ID="lblPhaseHours" runat="server" AssociatedControlID="txtPhaseHours" Text="Day starts at (hh:mm)" /></td>
                        <td>
                            <asp:TextBox ID="txtPhaseHours" runat="server" MaxLength="5" Width="60" />
                            <%-- Mask set by the code (clsCommon.SetHourMasking, hours and minutes). --%>
                            <ajaxToolkit:MaskedEditExtender ID="meePhaseHours" runat="server" TargetControlID="txtPhaseHours" />
                            <ajaxToolkit:MaskedEditValidator ID="mevPhaseHours" runat="server" ControlToValidate="txtPhaseHours"
                                ControlExtender="meePhaseHours" IsValidEmpty="false"
                                ValidationExpression="^([01]?[0-9]|2[0-3]):[0-5][0-9]$"
                                EmptyValueMessage="Enter the time the day starts at (hh:mm)."
                                InvalidValueMessage="Enter a valid time the day starts at (hh:mm)."
                                Text="*" Display="Dynamic" ValidationGroup="vgDayStarts" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblLateMinutes" runat="server" AssociatedControlID="drpLateMinutes" Text="Late after (minutes)" /></td>
                        <td><asp:DropDownList ID="drpLateMinutes" runat="server" /></td>
                    </tr>
                    <tr>
                        <td></td>
                        <td><asp:CheckBox ID="chkFirstAsLateIN" runat="server" Text="Mark the first clocking as late in" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblEarlyOut" runat="server" AssociatedControlID="drpEarlyOut" Text="Early out before (minutes)" /></td>
                        <td><asp:DropDownList ID="drpEarlyOut" runat="server" /></td>
                    </tr>
                    <tr>
                        <td></td>
                        <td><asp:CheckBox ID="chkLastAsEarlyOUT" runat="server" Text="Mark the last clocking as early out" /></td>
                    </tr>
                </table>
                <asp:Button ID="btnPrevious3" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious3_Click" />
                <asp:Button ID="btnNext3" runat="server" Text="Next" ValidationGroup="vgDayStarts" OnClick="btnNext3_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpBreaks" runat="server" HeaderText="4. Breaks">
            <ContentTemplate>
                <%-- The break itself is added in the popup; the click only opens it. --%>
                <asp:Button ID="btnAddNewBreak" runat="server" Text="Add break" CausesValidation="false"
                    OnClientClick="ShowPopupPage('ADD', 'B'); return false;" OnClick="btnAddNewBreak_Click" />
                <asp:GridView ID="gvBreaks" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                    DataKeyNames="RowIndex" OnRowDataBound="gvBreaks_RowDataBound"
                    OnRowDeleting="gvBreaks_RowDeleting" OnSorting="gvBreaks_Sorting">
                    <Columns>
                        <asp:BoundField DataField="WorkingRuleBreakName" HeaderText="Break" SortExpression="WorkingRuleBreakName" />
                        <asp:TemplateField HeaderText="After hours" SortExpression="HoursAfterBreaks">
                            <ItemTemplate>
                                <%-- Set by gvBreaks_RowDataBound. --%>
                                <asp:Label ID="lblHoursAfterBreaks" runat="server" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="NoOfBreaks" HeaderText="No. of breaks" SortExpression="NoOfBreaks" />
                        <asp:BoundField DataField="RoundingMinutes" HeaderText="Rounding" SortExpression="RoundingMinutes" />
                        <asp:BoundField DataField="GraceMinutes" HeaderText="Grace" SortExpression="GraceMinutes" />
                        <asp:TemplateField HeaderText="Edit">
                            <ItemTemplate>
                                <%-- The code sets its onclick: ShowPopupPage('ID=<WorkingRuleBreakID>&IND=<RowIndex>','B'). --%>
                                <asp:ImageButton ID="btnEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                                    ToolTip="Edit" CausesValidation="false" />
                                <script type="text/javascript">SetPopupData('B', '<%# "ID=" + Convert.ToString(Eval("WorkingRuleBreakID")) + "&IND=" + Convert.ToString(Eval("RowIndex")) %>', '<%# global::clsQueryString.QueryStringEncode("ID=" + Convert.ToString(Eval("WorkingRuleBreakID")) + "&IND=" + Convert.ToString(Eval("RowIndex"))) %>');</script>
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Delete">
                            <ItemTemplate>
                                <asp:ImageButton ID="btnDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                                    ToolTip="Delete" CommandName="Delete" CausesValidation="false"
                                    OnClientClick="return confirm('Are you sure you want to delete this break?');" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoBreaks" runat="server" Text="No breaks." />
                    </EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnPrevious4" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious4_Click" />
                <asp:Button ID="btnNext4" runat="server" Text="Next" ValidationGroup="vgBreaks" OnClick="btnNext4_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpOvertime" runat="server" HeaderText="5. Overtime">
            <ContentTemplate>
                <p>
                    <asp:Label ID="lblMessageStep5" runat="server" CssClass="error" />
                </p>
                <table>
                    <tr>
                        <td><asp:Label ID="lblCategory" runat="server" AssociatedControlID="ddlCategory" Text="Normal time category" /></td>
                        <%-- Filled by the code: "Select Category" (empty value), then the time categories. --%>
                        <td><asp:DropDownList ID="ddlCategory" runat="server" /></td>
                    </tr>
                </table>
                <%-- The option itself is added in the popup; the click only opens it. --%>
                <asp:Button ID="btnAddNewOvertimeOption" runat="server" Text="Add overtime option" CausesValidation="false"
                    OnClientClick="ShowPopupPage('ADD', 'O'); return false;" OnClick="btnAddNewOvertimeOption_Click" />
                <asp:GridView ID="gvOvertimeOptions" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                    DataKeyNames="RowIndex" OnRowDataBound="gvOvertimeOptions_RowDataBound"
                    OnRowDeleting="gvOvertimeOptions_RowDeleting" OnSorting="gvOvertimeOptions_Sorting">
                    <Columns>
                        <asp:BoundField DataField="WorkingRuleOverTimeOptionName" HeaderText="Overtime option" SortExpression="WorkingRuleOverTimeOptionName" />
                        <asp:TemplateField HeaderText="Option" SortExpression="OvertimeOptions">
                            <ItemTemplate>
                                <%-- Set by gvOvertimeOptions_RowDataBound. --%>
                                <asp:Label ID="lblOvertimeOptions" runat="server" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Calculation" SortExpression="OverTimeCalculationType">
                            <ItemTemplate>
                                <%-- Set by gvOvertimeOptions_RowDataBound. --%>
                                <asp:Label ID="lblOverTimeCalculationType" runat="server" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Edit">
                            <ItemTemplate>
                                <%-- The code sets its onclick: ShowPopupPage('PCType=<type>&ID=<WorkingRuleOverTimeOptionID>&IND=<RowIndex>','O'). --%>
                                <asp:ImageButton ID="btnEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                                    ToolTip="Edit" CausesValidation="false" />
                                <script type="text/javascript">SetPopupData('O', '<%# "PCType=" + ddlPayrollCalendarType.SelectedValue + "&ID=" + Convert.ToString(Eval("WorkingRuleOverTimeOptionID")) + "&IND=" + Convert.ToString(Eval("RowIndex")) %>', '<%# global::clsQueryString.QueryStringEncode("PCType=" + ddlPayrollCalendarType.SelectedValue + "&ID=" + Convert.ToString(Eval("WorkingRuleOverTimeOptionID")) + "&IND=" + Convert.ToString(Eval("RowIndex"))) %>');</script>
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Delete">
                            <ItemTemplate>
                                <asp:ImageButton ID="btnDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                                    ToolTip="Delete" CommandName="Delete" CausesValidation="false"
                                    OnClientClick="return confirm('Are you sure you want to delete this overtime option?');" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoOvertimeOptions" runat="server" Text="No overtime options." />
                    </EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnPrevious5" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious5_Click" />
                <%-- Saves the whole rule: the code validates all five groups. --%>
                <asp:Button ID="btnNext5" runat="server" Text="Save" ValidationGroup="vgOverTime" OnClick="btnNext5_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
    <div id="divWorkingRulePopup" style="display: none">
        <iframe id="ifrWorkingRulePopup" src="about:blank" width="800" height="550" frameborder="0"></iframe>
        <br />
        <a href="#" onclick="ClosePopupPage(); return false;">Close</a>
    </div>
    <%-- Posted back by Refresh() once a popup has saved: rebinds the grids from the session. --%>
    <span style="display: none">
        <asp:LinkButton ID="lnkRefreshData" runat="server" Text="Refresh" CausesValidation="false" OnClick="lnkRefreshData_Click" />
    </span>
</div>
