<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Maintenance_workingrulelist" Title="Working Rules" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Working rules</h2>
    <p>
        <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchWorkingRuleName" runat="server" AssociatedControlID="txtSearchWorkingRuleName" Text="Working rule name" />
        <asp:TextBox ID="txtSearchWorkingRuleName" runat="server" MaxLength="100" />
        <asp:Label ID="lblSearchPayrollCalendarType" runat="server" AssociatedControlID="ddlPayrollCalendarType" Text="Payroll period type" />
        <%-- Filled by the code: "All Payroll Period Type" (empty value), then the PayrollCalendarType values. --%>
        <asp:DropDownList ID="ddlPayrollCalendarType" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <%-- Cells[2] must stay the payroll period type (its enum number or name): RowDataBound parses it. --%>
    <asp:GridView ID="gvWorkingRules" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="WorkingRuleID" OnRowCommand="gvWorkingRules_RowCommand"
        OnRowDataBound="gvWorkingRules_RowDataBound" OnSorting="gvWorkingRules_Sorting">
        <Columns>
            <asp:BoundField DataField="WorkingRuleName" HeaderText="Working rule" SortExpression="WorkingRuleName" />
            <asp:BoundField DataField="StartDate" HeaderText="Start date" SortExpression="StartDate" DataFormatString="{0:d}" />
            <asp:BoundField DataField="PayrollPeriodTypeID" HeaderText="Payroll period type" SortExpression="PayrollPeriodTypeID" />
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="btnEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="EditItem" CommandArgument='<%# Eval("WorkingRuleID") %>' CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate>
                    <asp:ImageButton ID="lnkDeleteUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="deleteItem" CommandArgument='<%# Eval("WorkingRuleID") %>' CausesValidation="false"
                        OnClientClick="return confirm('Are you sure you want to delete this working rule?');" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</asp:Content>
