<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="RecurrenceTargets" Title="Recurrence" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- A recurrence pattern (daily, weekly, monthly) with its range. The code only shows and enables
         the parts of the chosen pattern; it reads no query string and stores nothing. --%>
    <h2>Recurrence</h2>
    <table>
        <tr>
            <td valign="top">
                <%-- One handler for the three pattern buttons: it shows the chosen pattern's panel. --%>
                <asp:RadioButton ID="rbDailyGroup" runat="server" GroupName="RecurrencePattern" Text="Daily" Checked="true"
                    AutoPostBack="true" OnCheckedChanged="rbRecurrencePattern_OnCheckedChanged" />
                <br />
                <asp:RadioButton ID="rbWeeklyGroup" runat="server" GroupName="RecurrencePattern" Text="Weekly"
                    AutoPostBack="true" OnCheckedChanged="rbRecurrencePattern_OnCheckedChanged" />
                <br />
                <asp:RadioButton ID="rbMontlyGroup" runat="server" GroupName="RecurrencePattern" Text="Monthly"
                    AutoPostBack="true" OnCheckedChanged="rbRecurrencePattern_OnCheckedChanged" />
            </td>
            <td valign="top">
                <asp:Panel ID="pnlDaily" runat="server">
                    <asp:RadioButton ID="rbDailyEvery" runat="server" GroupName="DailyOption" Text="Every"
                        AutoPostBack="true" OnCheckedChanged="rbDailyEvery_OnCheckedChanged" />
                    <asp:TextBox ID="txtDailyEvery" runat="server" MaxLength="3" Width="40" Enabled="false" />
                    day(s)
                    <asp:RequiredFieldValidator ID="rfvDailyEvery" runat="server" ControlToValidate="txtDailyEvery" Enabled="false"
                        ErrorMessage="Enter the number of days." Display="Dynamic" ValidationGroup="vgRecurrence" />
                    <br />
                    <asp:RadioButton ID="rbDailyEveryWeekDay" runat="server" GroupName="DailyOption" Text="Every weekday" Checked="true"
                        AutoPostBack="true" OnCheckedChanged="rbDailyEveryWeekDay_OnCheckedChanged" />
                </asp:Panel>
                <asp:Panel ID="pnlWeekly" runat="server" Visible="false">
                    Recur every
                    <asp:TextBox ID="txtWeekRecur" runat="server" MaxLength="3" Width="40" Text="1" />
                    week(s) on:
                    <%-- Filled by the code: Sunday (0) to Saturday (6). --%>
                    <asp:CheckBoxList ID="chkWeekDays" runat="server" RepeatDirection="Horizontal" />
                </asp:Panel>
                <asp:Panel ID="pnlMonthly" runat="server" Visible="false">
                    <asp:RadioButton ID="rbMonthlyDay" runat="server" GroupName="MonthlyOption" Text="Day"
                        AutoPostBack="true" OnCheckedChanged="rbMonthlyDay_OnCheckedChanged" />
                    <asp:TextBox ID="txtMonthDay" runat="server" MaxLength="2" Width="40" Enabled="false" />
                    <asp:RequiredFieldValidator ID="rfvMonthDay" runat="server" ControlToValidate="txtMonthDay" Enabled="false"
                        ErrorMessage="Enter the day of the month." Display="Dynamic" ValidationGroup="vgRecurrence" />
                    <asp:RegularExpressionValidator ID="revMonthDay" runat="server" ControlToValidate="txtMonthDay" Enabled="false"
                        ValidationExpression="^([1-9]|[12][0-9]|3[01])$"
                        ErrorMessage="Enter a day of the month from 1 to 31." Display="Dynamic" ValidationGroup="vgRecurrence" />
                    of every
                    <asp:TextBox ID="txtMonthDayRecur" runat="server" MaxLength="3" Width="40" Enabled="false" />
                    month(s)
                    <asp:RequiredFieldValidator ID="rfvMonthDayRecur" runat="server" ControlToValidate="txtMonthDayRecur" Enabled="false"
                        ErrorMessage="Enter the number of months." Display="Dynamic" ValidationGroup="vgRecurrence" />
                    <asp:RegularExpressionValidator ID="revMonthDayRecur" runat="server" ControlToValidate="txtMonthDayRecur" Enabled="false"
                        ValidationExpression="^[1-9][0-9]{0,2}$"
                        ErrorMessage="Enter a whole number of months." Display="Dynamic" ValidationGroup="vgRecurrence" />
                    <br />
                    <asp:RadioButton ID="rbMonthlyThe" runat="server" GroupName="MonthlyOption" Text="The" Checked="true"
                        AutoPostBack="true" OnCheckedChanged="rbMonthlyThe_OnCheckedChanged" />
                    <%-- Filled by the code: First (1) to Last (5); days Sunday (0) to Saturday (6). --%>
                    <asp:DropDownList ID="ddlTheMonthlyWeekNumber" runat="server" />
                    <asp:DropDownList ID="ddlTheMonthlyDayOfWeek" runat="server" />
                    of every
                    <asp:TextBox ID="txtTheMonthlyRecur" runat="server" MaxLength="3" Width="40" />
                    month(s)
                    <asp:RequiredFieldValidator ID="rfvTheMonthlyRecur" runat="server" ControlToValidate="txtTheMonthlyRecur"
                        ErrorMessage="Enter the number of months." Display="Dynamic" ValidationGroup="vgRecurrence" />
                    <asp:RegularExpressionValidator ID="revTheMonthlyRecur" runat="server" ControlToValidate="txtTheMonthlyRecur"
                        ValidationExpression="^[1-9][0-9]{0,2}$"
                        ErrorMessage="Enter a whole number of months." Display="Dynamic" ValidationGroup="vgRecurrence" />
                </asp:Panel>
                <%-- The code hides this panel on every pattern change and has no yearly pattern button. --%>
                <asp:Panel ID="pnlYearly" runat="server" Visible="false">
                    <asp:RadioButton ID="rbEveryYearly" runat="server" GroupName="YearlyOption" Text="Every" Checked="true"
                        AutoPostBack="true" OnCheckedChanged="rbEveryYearly_OnCheckedChanged" />
                    <%-- Filled by the code: January (1) to December (12). --%>
                    <asp:DropDownList ID="ddlEveryYearlyMonth" runat="server" />
                    <asp:TextBox ID="txtEveryYearlyDay" runat="server" MaxLength="2" Width="40" />
                    <asp:RequiredFieldValidator ID="rfvEveryYearlyRecur" runat="server" ControlToValidate="txtEveryYearlyDay"
                        ErrorMessage="Enter the day of the month." Display="Dynamic" ValidationGroup="vgRecurrence" />
                    <asp:RegularExpressionValidator ID="revEveryYearlyRecur" runat="server" ControlToValidate="txtEveryYearlyDay"
                        ValidationExpression="^([1-9]|[12][0-9]|3[01])$"
                        ErrorMessage="Enter a day of the month from 1 to 31." Display="Dynamic" ValidationGroup="vgRecurrence" />
                    <br />
                    <asp:RadioButton ID="rbTheYearly" runat="server" GroupName="YearlyOption" Text="The"
                        AutoPostBack="true" OnCheckedChanged="rbTheYearly_OnCheckedChanged" />
                    <asp:DropDownList ID="ddlTheYearlyWeekNumber" runat="server" Enabled="false" />
                    <asp:DropDownList ID="ddlTheYearlyDayOfWeek" runat="server" Enabled="false" />
                    of
                    <asp:DropDownList ID="ddlTheYearlyMonth" runat="server" Enabled="false" />
                </asp:Panel>
            </td>
        </tr>
    </table>
    <h3>Range of recurrence</h3>
    <asp:RadioButton ID="rbSchedulerNoEndDate" runat="server" GroupName="SchedulerEnd" Text="No end date" Checked="true"
        AutoPostBack="true" OnCheckedChanged="rbSchedulerNoEndDate_OnCheckedChanged" />
    <br />
    <asp:RadioButton ID="rbSchedulerEndAfterOccurrence" runat="server" GroupName="SchedulerEnd" Text="End after"
        AutoPostBack="true" OnCheckedChanged="rbSchedulerEndAfterOccurrence_OnCheckedChanged" />
    <asp:TextBox ID="txtSchedulerOccurrences" runat="server" MaxLength="3" Width="40" />
    occurrence(s)
    <br />
    <asp:RadioButton ID="rbSchedulerEndDate" runat="server" GroupName="SchedulerEnd" Text="End by"
        AutoPostBack="true" OnCheckedChanged="rbSchedulerEndDate_OnCheckedChanged" />
    <asp:TextBox ID="txtSchedulerEndDate" runat="server" MaxLength="10" />
    <ajaxToolkit:CalendarExtender ID="ceSchedulerEndDate" runat="server" TargetControlID="txtSchedulerEndDate" />
</asp:Content>
