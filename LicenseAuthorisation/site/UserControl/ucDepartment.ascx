<%@ Control Language="C#" Inherits="UserControl_ucDepartment" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<div class="departments">
    <h2>Departments</h2>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchDepartmentCode" runat="server" AssociatedControlID="txtSearchDepartmentCode" Text="Department code" />
        <asp:TextBox ID="txtSearchDepartmentCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchDepartmentName" runat="server" AssociatedControlID="txtSearchDepartmentName" Text="Department name" />
        <asp:TextBox ID="txtSearchDepartmentName" runat="server" MaxLength="200" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <asp:GridView ID="gvDepartment" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="DepartmentId" OnRowDataBound="gvDepartment_RowDataBound" OnSorting="gvDepartment_Sorting"
        OnRowEditing="gvDepartment_RowEditing" OnRowCancelingEdit="gvDepartment_RowCancelingEdit"
        OnRowUpdating="gvDepartment_RowUpdating" OnRowDeleting="gvDepartment_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Department code" SortExpression="DepartmentCode">
                <ItemTemplate>
                    <asp:Label ID="lblDepartmentCode" runat="server" Text='<%# Eval("DepartmentCode") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtDepartmentCode" runat="server" MaxLength="50" Text='<%# Eval("DepartmentCode") %>' />
                    <asp:RequiredFieldValidator ID="rfvDepartmentCode" runat="server" ControlToValidate="txtDepartmentCode"
                        ErrorMessage="Enter the department code." Display="Dynamic" ValidationGroup="Department" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Department name" SortExpression="DepartmentName">
                <ItemTemplate>
                    <asp:Label ID="lblDepartmentName" runat="server" Text='<%# Eval("DepartmentName") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtDepartmentName" runat="server" MaxLength="200" Text='<%# Eval("DepartmentName") %>' />
                    <asp:RequiredFieldValidator ID="rfvDepartmentName" runat="server" ControlToValidate="txtDepartmentName"
                        ErrorMessage="Enter the department name." Display="Dynamic" ValidationGroup="Department" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                        ToolTip="Save" CommandName="Update" ValidationGroup="Department" />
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
