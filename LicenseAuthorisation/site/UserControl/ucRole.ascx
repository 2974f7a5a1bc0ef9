<%@ Control Language="C#" Inherits="UserControl_ucRole" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<div class="roles">
    <h2>Roles</h2>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchRoleCode" runat="server" AssociatedControlID="txtSearchRoleCode" Text="Role code" />
        <asp:TextBox ID="txtSearchRoleCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchRoleName" runat="server" AssociatedControlID="txtSearchRoleName" Text="Role name" />
        <asp:TextBox ID="txtSearchRoleName" runat="server" MaxLength="200" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <asp:GridView ID="gvRole" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="RoleId" OnRowDataBound="gvRole_RowDataBound" OnSorting="gvRole_Sorting"
        OnRowEditing="gvRole_RowEditing" OnRowCancelingEdit="gvRole_RowCancelingEdit"
        OnRowUpdating="gvRole_RowUpdating" OnRowDeleting="gvRole_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Role code" SortExpression="RoleCode">
                <ItemTemplate>
                    <asp:Label ID="lblRoleCode" runat="server" Text='<%# Eval("RoleCode") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtRoleCode" runat="server" MaxLength="50" Text='<%# Eval("RoleCode") %>' />
                    <asp:RequiredFieldValidator ID="rfvRoleCode" runat="server" ControlToValidate="txtRoleCode"
                        ErrorMessage="Enter the role code." Display="Dynamic" ValidationGroup="Role" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Role name" SortExpression="RoleName">
                <ItemTemplate>
                    <asp:Label ID="lblRoleName" runat="server" Text='<%# Eval("RoleName") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtRoleName" runat="server" MaxLength="200" Text='<%# Eval("RoleName") %>' />
                    <asp:RequiredFieldValidator ID="rfvRoleName" runat="server" ControlToValidate="txtRoleName"
                        ErrorMessage="Enter the role name." Display="Dynamic" ValidationGroup="Role" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                        ToolTip="Save" CommandName="Update" ValidationGroup="Role" />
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
