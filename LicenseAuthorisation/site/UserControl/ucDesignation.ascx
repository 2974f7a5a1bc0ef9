<%@ Control Language="C#" Inherits="UserControl_ucDesignation" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<div class="designations">
    <h2>Designations</h2>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchDepartment" runat="server" AssociatedControlID="ddlSearchDepartment" Text="Department" />
        <asp:DropDownList ID="ddlSearchDepartment" runat="server" />
        <asp:Label ID="lblSearchDesignationCode" runat="server" AssociatedControlID="txtSearchDesignationCode" Text="Designation code" />
        <asp:TextBox ID="txtSearchDesignationCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchDesignationName" runat="server" AssociatedControlID="txtSearchDesignationName" Text="Designation name" />
        <asp:TextBox ID="txtSearchDesignationName" runat="server" MaxLength="200" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <asp:GridView ID="gvDesignation" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="DesignationId" OnRowDataBound="gvDesignation_RowDataBound" OnSorting="gvDesignation_Sorting"
        OnRowEditing="gvDesignation_RowEditing" OnRowCancelingEdit="gvDesignation_RowCancelingEdit"
        OnRowUpdating="gvDesignation_RowUpdating" OnRowDeleting="gvDesignation_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Department" SortExpression="DepartmentName">
                <ItemTemplate>
                    <asp:Label ID="lblDepartmentName" runat="server" Text='<%# Eval("DepartmentName") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:DropDownList ID="ddlDepartment" runat="server" />
                    <asp:HiddenField ID="hdnDepartment" runat="server" Value='<%# Eval("DepartmentIdRef") %>' />
                    <asp:RequiredFieldValidator ID="rfvDepartment" runat="server" ControlToValidate="ddlDepartment"
                        InitialValue="" ErrorMessage="Select the department." Display="Dynamic" ValidationGroup="Designation" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Designation code" SortExpression="DesignationCode">
                <ItemTemplate>
                    <asp:Label ID="lblDesignationCode" runat="server" Text='<%# Eval("DesignationCode") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtDesignationCode" runat="server" MaxLength="50" Text='<%# Eval("DesignationCode") %>' />
                    <asp:RequiredFieldValidator ID="rfvDesignationCode" runat="server" ControlToValidate="txtDesignationCode"
                        ErrorMessage="Enter the designation code." Display="Dynamic" ValidationGroup="Designation" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Designation name" SortExpression="DesignationName">
                <ItemTemplate>
                    <asp:Label ID="lblDesignationName" runat="server" Text='<%# Eval("DesignationName") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtDesignationName" runat="server" MaxLength="200" Text='<%# Eval("DesignationName") %>' />
                    <asp:RequiredFieldValidator ID="rfvDesignationName" runat="server" ControlToValidate="txtDesignationName"
                        ErrorMessage="Enter the designation name." Display="Dynamic" ValidationGroup="Designation" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                        ToolTip="Save" CommandName="Update" ValidationGroup="Designation" />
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
