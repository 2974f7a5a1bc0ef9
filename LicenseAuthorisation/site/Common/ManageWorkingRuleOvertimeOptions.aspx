<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Common_ManageWorkingRuleOvertimeOptions" Title="Working Rule Overtime Option" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // "Same category as Monday": when ticked, Monday's category is copied to the other six days.
        function chkSetSameCategoryAsMonday(chkId, monId, tueId, wedId, thuId, friId, satId, sunId) {
            var chk = document.getElementById(chkId);
            var mon = document.getElementById(monId);
            if (!chk || !mon || !chk.checked) { return; }
            var days = [tueId, wedId, thuId, friId, satId, sunId];
            for (var i = 0; i < days.length; i++) {
                var day = document.getElementById(days[i]);
                if (day) { day.value = mon.value; }
            }
        }

        // The time bands of one day are edited in ManageTimeBandsForEachDay.aspx, shown in the frame
        // below with the encoded Data the grid row gives. That page closes through
        // window.parent.CloseOverTimeWindow(), which rebinds the day grid from the session.
        function ShowManageTimeBandsForEachDayPage(data) {
            document.getElementById('ifrTimeBands').src = 'ManageTimeBandsForEachDay.aspx?Data=' + data;
            document.getElementById('divTimeBands').style.display = 'block';
            return false;
        }

        function CloseOverTimeWindow() {
            document.getElementById('divTimeBands').style.display = 'none';
            document.getElementById('ifrTimeBands').src = 'about:blank';
            __doPostBack('<%= lnkCloseOverTimeWindow.UniqueID %>', '');
        }
    </script>
    <%-- Opened in a frame by the working-rule wizard (UserControl/ucWorkingschedule.ascx, step 5) with
         Data = encoded "PCType=<payroll calendar type>&ID=<WorkingRuleOverTimeOptionID>&IND=<RowIndex>".
         It edits the wizard's session sets tmpWorkingRuleOvertimeOptionDetailSet,
         tmpWorkingRuleOvertimeOptionDetailSetWeekday and tmpTimebandsOverTimeDetailSet and, when saved,
         calls window.parent.Refresh(), which the wizard page defines. --%>
    <h2>Overtime option</h2>
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
    </p>
    <table>
        <tr>
            <td><asp:Label ID="lblOvertimeOptionName" runat="server" AssociatedControlID="txtOvertimeOptionName" Text="Name" /></td>
            <td>
                <asp:TextBox ID="txtOvertimeOptionName" runat="server" MaxLength="100" />
                <asp:RequiredFieldValidator ID="rfvOvertimeOptionName" runat="server" ControlToValidate="txtOvertimeOptionName"
                    ErrorMessage="Enter the overtime option name." Display="Dynamic" ValidationGroup="vgOvertimeOption" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblOvertimeCalculationType" runat="server" AssociatedControlID="drpOvertimeCalculationType" Text="Calculation type" /></td>
            <td>
                <%-- Values are clsEnum.WorkingRuleOvertimeCalculationType (1 Daily, 2 Payroll period). --%>
                <asp:DropDownList ID="drpOvertimeCalculationType" runat="server" AutoPostBack="true"
                    OnSelectedIndexChanged="drpOvertimeCalculationType_SelectedIndexChanged">
                    <asp:ListItem Text="Select Calculation Type" Value="" />
                    <asp:ListItem Text="Daily" Value="1" />
                    <asp:ListItem Text="Payroll Period" Value="2" />
                </asp:DropDownList>
                <asp:RequiredFieldValidator ID="rfvOvertimeCalculationType" runat="server" ControlToValidate="drpOvertimeCalculationType"
                    InitialValue="" ErrorMessage="Select the calculation type." Display="Dynamic" ValidationGroup="vgOvertimeOption" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblOvertimeOption" runat="server" AssociatedControlID="drpOvertimeOption" Text="Overtime option" /></td>
            <td>
                <%-- Filled by the calculation type's handler with "-1" as the placeholder. --%>
                <asp:DropDownList ID="drpOvertimeOption" runat="server" AutoPostBack="true"
                    OnSelectedIndexChanged="drpOvertimeOption_SelectedIndexChanged">
                    <asp:ListItem Text="Select Overtime Option" Value="" />
                </asp:DropDownList>
                <asp:RequiredFieldValidator ID="rfvOvertimeOption" runat="server" ControlToValidate="drpOvertimeOption"
                    InitialValue="-1" ErrorMessage="Select the overtime option." Display="Dynamic" ValidationGroup="vgOvertimeOption" />
            </td>
        </tr>
        <tr>
            <td colspan="2" id="tdMessage" runat="server"></td>
        </tr>
    </table>

    <%-- Targets of hours per day --%>
    <table id="tblTargetOfHoursperDay" runat="server">
        <tr>
            <td><asp:Label ID="lblIsUnscheduled" runat="server" AssociatedControlID="chkIsUnscheduled" Text="Unscheduled hours as overtime" /></td>
            <td><asp:CheckBox ID="chkIsUnscheduled" runat="server" AutoPostBack="true" OnCheckedChanged="chkIsUnscheduled_CheckedChanged" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblOverTimeCategory" runat="server" AssociatedControlID="ddlOverTimeCategory" Text="Overtime rate category" /></td>
            <td>
                <asp:DropDownList ID="ddlOverTimeCategory" runat="server" />
                <asp:RequiredFieldValidator ID="reqOverTimeCat" runat="server" ControlToValidate="ddlOverTimeCategory"
                    InitialValue="" ErrorMessage="Please select overtime rate category." Display="Dynamic" ValidationGroup="vgOvertimeOption" />
            </td>
        </tr>
    </table>

    <%-- Hour targets: for pay period, daily targets for each day schedule, daily or period targets set by expected hours --%>
    <table id="tblTargetOfHoursperPayPeriod" runat="server">
        <tr>
            <td><asp:Label ID="lblTargetOption" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:CheckBox ID="chkUnscheduledDaySetAsNormalCategory" runat="server" Text="Unscheduled day hours as overtime" /></td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblOvertimeTargetErrMsg" runat="server" CssClass="error" />
                <asp:GridView ID="gvTargetHourCategory" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                    OnRowDataBound="gvTargetHourCategory_RowDataBound" OnSorting="gvTargetHourCategory_Sorting"
                    OnRowEditing="gvTargetHourCategory_RowEditing" OnRowCancelingEdit="gvTargetHourCategory_RowCancelingEdit"
                    OnRowUpdating="gvTargetHourCategory_RowUpdating" OnRowDeleting="gvTargetHourCategory_RowDeleting">
                    <Columns>
                        <asp:TemplateField HeaderText="Target hours" SortExpression="TargetHours">
                            <ItemTemplate>
                                <asp:Label ID="lblTargetHours" runat="server" />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtTargetHours" runat="server" MaxLength="6" Width="60" />
                                <ajaxToolkit:MaskedEditExtender ID="meeTargetHours" runat="server" TargetControlID="txtTargetHours" />
                                <asp:RequiredFieldValidator ID="rfvTargetHours" runat="server" ControlToValidate="txtTargetHours"
                                    ErrorMessage="Enter the target hours." Display="Dynamic" ValidationGroup="vgTarget" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Category" SortExpression="TimeCategoryCode">
                            <ItemTemplate>
                                <asp:Label ID="lblTimeCategoryCode" runat="server" Text='<%# Eval("TimeCategoryCode") %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:DropDownList ID="drpTimeCategory" runat="server" />
                                <asp:RequiredFieldValidator ID="rfvTimeCategory" runat="server" ControlToValidate="drpTimeCategory"
                                    InitialValue="" ErrorMessage="Select the category." Display="Dynamic" ValidationGroup="vgTarget" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Edit">
                            <ItemTemplate>
                                <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                                    ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                                    ToolTip="Save" CommandName="Update" ValidationGroup="vgTarget" />
                                <asp:ImageButton ID="ibCancel" runat="server" ImageUrl="~/images/blank.png" AlternateText="Cancel"
                                    ToolTip="Cancel" CommandName="Cancel" CausesValidation="false" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Delete">
                            <ItemTemplate>
                                <asp:ImageButton ID="ibDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                                    ToolTip="Delete" CommandName="Delete" CausesValidation="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoTargets" runat="server" Text="No targets." />
                    </EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnAddNewTarget" runat="server" Text="Add target" CausesValidation="false" OnClick="btnAddNewTarget_Click" />
            </td>
        </tr>
        <tr>
            <td>
                <asp:Panel ID="pnlTargetOfHoursperPayPeriodWeekday" runat="server">
                    <h3>Targets per weekday</h3>
                    <asp:Label ID="lblOvertimeTargetErrMsgWeekday" runat="server" CssClass="error" />
                    <asp:GridView ID="gvTargetHourCategoryWeekday" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                        OnRowDataBound="gvTargetHourCategoryWeekday_RowDataBound" OnSorting="gvTargetHourCategoryWeekday_Sorting"
                        OnRowEditing="gvTargetHourCategoryWeekday_RowEditing" OnRowCancelingEdit="gvTargetHourCategoryWeekday_RowCancelingEdit"
                        OnRowUpdating="gvTargetHourCategoryWeekday_RowUpdating" OnRowDeleting="gvTargetHourCategoryWeekday_RowDeleting">
                        <Columns>
                            <asp:TemplateField HeaderText="Weekday" SortExpression="Weekday">
                                <ItemTemplate>
                                    <asp:Label ID="lblWeekdayName" runat="server" Text='<%# Eval("WeekdayName") %>' />
                                </ItemTemplate>
                                <EditItemTemplate>
                                    <asp:DropDownList ID="drpWeekday" runat="server" />
                                    <asp:RequiredFieldValidator ID="rfvWeekday" runat="server" ControlToValidate="drpWeekday"
                                        InitialValue="" ErrorMessage="Select the weekday." Display="Dynamic" ValidationGroup="vgTargetWeekday" />
                                </EditItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Target hours" SortExpression="TargetHours">
                                <ItemTemplate>
                                    <asp:Label ID="lblTargetHoursWeekday" runat="server" />
                                </ItemTemplate>
                                <EditItemTemplate>
                                    <asp:TextBox ID="txtTargetHoursWeekday" runat="server" MaxLength="6" Width="60" />
                                    <ajaxToolkit:MaskedEditExtender ID="meeTargetHoursWeekday" runat="server" TargetControlID="txtTargetHoursWeekday" />
                                    <asp:RequiredFieldValidator ID="rfvTargetHoursWeekday" runat="server" ControlToValidate="txtTargetHoursWeekday"
                                        ErrorMessage="Enter the target hours." Display="Dynamic" ValidationGroup="vgTargetWeekday" />
                                </EditItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Category" SortExpression="TimeCategoryCode">
                                <ItemTemplate>
                                    <asp:Label ID="lblTimeCategoryCodeWeekday" runat="server" Text='<%# Eval("TimeCategoryCode") %>' />
                                </ItemTemplate>
                                <EditItemTemplate>
                                    <asp:DropDownList ID="drpTimeCategoryWeekday" runat="server" />
                                    <asp:RequiredFieldValidator ID="rfvTimeCategoryWeekday" runat="server" ControlToValidate="drpTimeCategoryWeekday"
                                        InitialValue="" ErrorMessage="Select the category." Display="Dynamic" ValidationGroup="vgTargetWeekday" />
                                </EditItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Edit">
                                <ItemTemplate>
                                    <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                                        ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                                </ItemTemplate>
                                <EditItemTemplate>
                                    <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                                        ToolTip="Save" CommandName="Update" ValidationGroup="vgTargetWeekday" />
                                    <asp:ImageButton ID="ibCancel" runat="server" ImageUrl="~/images/blank.png" AlternateText="Cancel"
                                        ToolTip="Cancel" CommandName="Cancel" CausesValidation="false" />
                                </EditItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Delete">
                                <ItemTemplate>
                                    <asp:ImageButton ID="ibDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                                        ToolTip="Delete" CommandName="Delete" CausesValidation="false" />
                                </ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                        <EmptyDataTemplate>
                            <asp:Label ID="lblNoTargetsWeekday" runat="server" Text="No weekday targets." />
                        </EmptyDataTemplate>
                    </asp:GridView>
                    <asp:Button ID="btnAddNewTargetWeekday" runat="server" Text="Add weekday target" CausesValidation="false" OnClick="btnAddNewTargetWeekday_Click" />
                </asp:Panel>
            </td>
        </tr>
    </table>

    <%-- Pay a day at a set rate: one category per weekday --%>
    <table id="tblPayDayAsSetRate" runat="server">
        <tr>
            <td colspan="2"><asp:CheckBox ID="chkMarkAllSameAsMonday" runat="server" Text="Same category as Monday for every day" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblMondayTimeCategory" runat="server" AssociatedControlID="drpMondayTimeCategory" Text="Monday" /></td>
            <td><asp:DropDownList ID="drpMondayTimeCategory" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblTuesdayTimeCategory" runat="server" AssociatedControlID="drpTuesdayTimeCategory" Text="Tuesday" /></td>
            <td><asp:DropDownList ID="drpTuesdayTimeCategory" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblWednesdayTimeCategory" runat="server" AssociatedControlID="drpWednesdayTimeCategory" Text="Wednesday" /></td>
            <td><asp:DropDownList ID="drpWednesdayTimeCategory" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblThursdayTimeCategory" runat="server" AssociatedControlID="drpThursdayTimeCategory" Text="Thursday" /></td>
            <td><asp:DropDownList ID="drpThursdayTimeCategory" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblFridayTimeCategory" runat="server" AssociatedControlID="drpFridayTimeCategory" Text="Friday" /></td>
            <td><asp:DropDownList ID="drpFridayTimeCategory" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblSaturdayTimeCategory" runat="server" AssociatedControlID="drpSaturdayTimeCategory" Text="Saturday" /></td>
            <td><asp:DropDownList ID="drpSaturdayTimeCategory" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblSundayTimeCategory" runat="server" AssociatedControlID="drpSundayTimeCategory" Text="Sunday" /></td>
            <td><asp:DropDownList ID="drpSundayTimeCategory" runat="server" /></td>
        </tr>
    </table>

    <%-- Timebands linked to rounding zones --%>
    <table id="tblTimebandsLinkedToRoundingZones" runat="server">
        <tr>
            <td><asp:Label ID="lblBeforeShiftCategory" runat="server" AssociatedControlID="drpBeforeShiftCategory" Text="Before shift category" /></td>
            <td>
                <asp:DropDownList ID="drpBeforeShiftCategory" runat="server" />
                <asp:RequiredFieldValidator ID="rfvBeforeShiftCategory" runat="server" ControlToValidate="drpBeforeShiftCategory"
                    InitialValue="" ErrorMessage="Select the before shift category." Display="Dynamic" ValidationGroup="vgOvertimeOption" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblDuringShiftCategory" runat="server" AssociatedControlID="drpDuringShiftCategory" Text="During shift category" /></td>
            <td>
                <asp:DropDownList ID="drpDuringShiftCategory" runat="server" />
                <asp:RequiredFieldValidator ID="rfvDuringShiftCategory" runat="server" ControlToValidate="drpDuringShiftCategory"
                    InitialValue="" ErrorMessage="Select the during shift category." Display="Dynamic" ValidationGroup="vgOvertimeOption" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblAfterShiftCategory" runat="server" AssociatedControlID="drpAfterShiftCategory" Text="After shift category" /></td>
            <td>
                <asp:DropDownList ID="drpAfterShiftCategory" runat="server" />
                <asp:RequiredFieldValidator ID="rfvAfterShiftCategory" runat="server" ControlToValidate="drpAfterShiftCategory"
                    InitialValue="" ErrorMessage="Select the after shift category." Display="Dynamic" ValidationGroup="vgOvertimeOption" />
            </td>
        </tr>
    </table>

    <%-- Fixed time bands for each day: one row per weekday (1 Monday to 7 Sunday) with its bands --%>
    <table id="tblTimebandsForEachDay" runat="server">
        <tr>
            <td>
                <asp:CheckBox ID="chkAllTimebandsAsMonday" runat="server" Text="Same time bands as Monday for every day"
                    AutoPostBack="true" OnCheckedChanged="chkAllTimebandsAsMonday_CheckedChanged" />
            </td>
        </tr>
        <tr>
            <td>
                <asp:GridView ID="gvTimebandsGrid" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvTimebandsGrid_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Day">
                            <ItemTemplate>
                                <asp:Label ID="lblWeekdayName" runat="server" Text='<%# Eval("WeekdayName") %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Time bands">
                            <ItemTemplate>
                                <asp:GridView ID="gvTimebandsDataGrid" runat="server" AutoGenerateColumns="false">
                                    <Columns>
                                        <asp:TemplateField HeaderText="Start">
                                            <ItemTemplate>
                                                <asp:Label ID="lblStartTime" runat="server" Text='<%# GetTimeFormat(Eval("StartTime")) %>' />
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:TemplateField HeaderText="End">
                                            <ItemTemplate>
                                                <asp:Label ID="lblEndTime" runat="server" Text='<%# GetTimeFormat(Eval("EndTime")) %>' />
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:TemplateField HeaderText="Category">
                                            <ItemTemplate>
                                                <asp:Label ID="lblTimeCategoryCode" runat="server" Text='<%# Eval("TimeCategoryCode") %>' />
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                    </Columns>
                                </asp:GridView>
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Edit">
                            <ItemTemplate>
                                <asp:ImageButton ID="btnEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit time bands"
                                    ToolTip="Edit time bands" CausesValidation="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </td>
        </tr>
    </table>
    <div id="divTimeBands" style="display: none">
        <iframe id="ifrTimeBands" src="about:blank" width="600" height="350" frameborder="0"></iframe>
        <br />
        <a href="#" onclick="CloseOverTimeWindow(); return false;">Close</a>
    </div>
    <asp:LinkButton ID="lnkCloseOverTimeWindow" runat="server" Text="Refresh time bands" CausesValidation="false"
        style="display: none" OnClick="lnkCloseOverTimeWindow_Click" />

    <asp:Button ID="btnSubmit" runat="server" Text="Save" ValidationGroup="vgOvertimeOption" OnClick="btnSubmit_Click" />
</asp:Content>
