<%@ Control Language="C#" Inherits="UserControl_ucPayrollCalendar" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<div class="payrollcalendars">
    <h2>Payroll calendars</h2>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchPayrollCalendarCode" runat="server" AssociatedControlID="txtSearchPayrollCalendarCode" Text="Calendar code" />
        <asp:TextBox ID="txtSearchPayrollCalendarCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchPayrollCalendarName" runat="server" AssociatedControlID="txtSearchPayrollCalendarName" Text="Calendar name" />
        <asp:TextBox ID="txtSearchPayrollCalendarName" runat="server" MaxLength="200" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <asp:GridView ID="gvPayrollCalendar" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="PayrollCalendarId" OnRowDataBound="gvPayrollCalendar_RowDataBound" OnSorting="gvPayrollCalendar_Sorting"
        OnRowEditing="gvPayrollCalendar_RowEditing" OnRowCancelingEdit="gvPayrollCalendar_RowCancelingEdit"
        OnRowUpdating="gvPayrollCalendar_RowUpdating" OnRowDeleting="gvPayrollCalendar_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Calendar code" SortExpression="PayrollCalendarCode">
                <ItemTemplate>
                    <asp:Label ID="lblPayrollCalendarCode" runat="server" Text='<%# Eval("PayrollCalendarCode") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtPayrollCalendarCode" runat="server" MaxLength="50" Text='<%# Eval("PayrollCalendarCode") %>' />
                    <asp:RequiredFieldValidator ID="rfvPayrollCalendarCode" runat="server" ControlToValidate="txtPayrollCalendarCode"
                        ErrorMessage="Enter the calendar code." Display="Dynamic" ValidationGroup="PayrollCalendar" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Calendar name" SortExpression="PayrollCalendarName">
                <ItemTemplate>
                    <asp:Label ID="lblPayrollCalendarName" runat="server" Text='<%# Eval("PayrollCalendarName") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtPayrollCalendarName" runat="server" MaxLength="200" Text='<%# Eval("PayrollCalendarName") %>' />
                    <asp:RequiredFieldValidator ID="rfvPayrollCalendarName" runat="server" ControlToValidate="txtPayrollCalendarName"
                        ErrorMessage="Enter the calendar name." Display="Dynamic" ValidationGroup="PayrollCalendar" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Type" SortExpression="PayrollCalendarType">
                <ItemTemplate>
                    <%-- Its text (the type's name) is set by gvPayrollCalendar_RowDataBound. --%>
                    <asp:Label ID="lblPayrollCalendarType" runat="server" />
                </ItemTemplate>
                <EditItemTemplate>
                    <%-- Filled and selected by gvPayrollCalendar_RowDataBound. --%>
                    <asp:DropDownList ID="ddlPayrollCalendarType" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvPayrollCalendarType" runat="server" ControlToValidate="ddlPayrollCalendarType"
                        InitialValue="" ErrorMessage="Select the calendar type." Display="Dynamic" ValidationGroup="PayrollCalendar" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Start date" SortExpression="StartDate">
                <ItemTemplate>
                    <asp:Label ID="lblStartDate" runat="server"
                        Text='<%# Eval("StartDate") is DateTime ? clsCommon.GetFormatedDate((DateTime)Eval("StartDate")) : Convert.ToString(Eval("StartDate")) %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtStartDate" runat="server" MaxLength="10"
                        Text='<%# Eval("StartDate") is DateTime ? clsCommon.GetFormatedDate((DateTime)Eval("StartDate")) : Convert.ToString(Eval("StartDate")) %>' />
                    <ajaxToolkit:CalendarExtender ID="ceStartDate" runat="server" TargetControlID="txtStartDate" />
                    <asp:RequiredFieldValidator ID="rfvStartDate" runat="server" ControlToValidate="txtStartDate"
                        ErrorMessage="Enter the start date." Display="Dynamic" ValidationGroup="PayrollCalendar" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="End date" SortExpression="EndDate">
                <ItemTemplate>
                    <asp:Label ID="lblEndDate" runat="server"
                        Text='<%# Eval("EndDate") is DateTime ? clsCommon.GetFormatedDate((DateTime)Eval("EndDate")) : Convert.ToString(Eval("EndDate")) %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtEndDate" runat="server" MaxLength="10"
                        Text='<%# Eval("EndDate") is DateTime ? clsCommon.GetFormatedDate((DateTime)Eval("EndDate")) : Convert.ToString(Eval("EndDate")) %>' />
                    <ajaxToolkit:CalendarExtender ID="ceEndDate" runat="server" TargetControlID="txtEndDate" />
                    <asp:RequiredFieldValidator ID="rfvEndDate" runat="server" ControlToValidate="txtEndDate"
                        ErrorMessage="Enter the end date." Display="Dynamic" ValidationGroup="PayrollCalendar" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                        ToolTip="Save" CommandName="Update" ValidationGroup="PayrollCalendar" />
                    <asp:ImageButton ID="ibCancel" runat="server" ImageUrl="~/images/blank.png" AlternateText="Cancel"
                        ToolTip="Cancel" CommandName="Cancel" CausesValidation="false" />
                    <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        CommandName="Edit" CausesValidation="false" Visible="false" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate>
                    <asp:ImageButton ID="ibDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="Delete" CausesValidation="false" />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:ImageButton ID="ibDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="Delete" CausesValidation="false" />
                </EditItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</div>
