<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_ManageAbsenceCode" Title="Absence Codes" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Absence codes</h2>
    <p>
        <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
        <asp:Label ID="lblsuccessMail" runat="server" CssClass="message" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchAbsenceCode" runat="server" AssociatedControlID="txtSearchAbsenceCode" Text="Absence code" />
        <asp:TextBox ID="txtSearchAbsenceCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchTimeCategory" runat="server" AssociatedControlID="ddlTimeCategory" Text="Category" />
        <%-- Filled by the code: "All Category" (empty value), then the categories (CategoryName / TimeCategoryID). --%>
        <asp:DropDownList ID="ddlTimeCategory" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <%-- RowDataBound reads IsFixed from each row: fixed codes can not be deleted. --%>
    <asp:GridView ID="gvAbsenceCodeList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="AbsenceCodeID" OnRowDataBound="gvAbsenceCodeList_RowDataBound"
        OnSorting="gvAbsenceCodeList_Sorting" OnRowCommand="gvAbsenceCodeList_RowCommand">
        <Columns>
            <asp:BoundField DataField="AbsenceCode" HeaderText="Absence code" SortExpression="AbsenceCode" />
            <asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
            <asp:BoundField DataField="CategoryName" HeaderText="Category" SortExpression="CategoryName" />
            <asp:TemplateField HeaderText="Booking option" SortExpression="AbsenceBookingOption">
                <ItemTemplate>
                    <%# GetAbsenceBookingOptionText(global::TAClientCommon.clsCheckDBNull.ToInt16(Eval("AbsenceBookingOption"))) %>
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Reduces" SortExpression="Reduce_E_H_S_DayUnit">
                <ItemTemplate>
                    <%# GetReduce_E_H_S_DayUnitText(global::TAClientCommon.clsCheckDBNull.ToInt16(Eval("Reduce_E_H_S_DayUnit"))) %>
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Leave requests" SortExpression="IsAllowleaveType">
                <ItemTemplate>
                    <%# GetAllowLeaveTypeText(global::TAClientCommon.clsCheckDBNull.ToInt16(Eval("IsAllowleaveType"))) %>
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Colour">
                <ItemTemplate>
                    <span style='display: inline-block; width: 30px; height: 14px; border: 1px solid #999; background-color: <%# Eval("DisplayColor") %>'>&nbsp;</span>
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="btnEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="EditItem" CommandArgument='<%# Eval("AbsenceCodeID") %>' CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate>
                    <asp:ImageButton ID="lnkDeleteUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="deleteItem" CommandArgument='<%# Eval("AbsenceCodeID") %>' CausesValidation="false"
                        OnClientClick="return confirm('Are you sure you want to delete this absence code?');" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</asp:Content>
