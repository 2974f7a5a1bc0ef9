<%@ Control Language="C#" Inherits="UserControl_ucBranch" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<div class="branchs">
    <h2>Branches</h2>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchBranchCode" runat="server" AssociatedControlID="txtSearchBranchCode" Text="Branch code" />
        <asp:TextBox ID="txtSearchBranchCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchBranchName" runat="server" AssociatedControlID="txtSearchBranchName" Text="Branch name" />
        <asp:TextBox ID="txtSearchBranchName" runat="server" MaxLength="200" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <asp:GridView ID="gvBranch" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="BranchId" OnRowDataBound="gvBranch_RowDataBound" OnSorting="gvBranch_Sorting"
        OnRowEditing="gvBranch_RowEditing" OnRowCancelingEdit="gvBranch_RowCancelingEdit"
        OnRowUpdating="gvBranch_RowUpdating" OnRowDeleting="gvBranch_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Branch code" SortExpression="BranchCode">
                <ItemTemplate>
                    <asp:Label ID="lblBranchCode" runat="server" Text='<%# Eval("BranchCode") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtBranchCode" runat="server" MaxLength="50" Text='<%# Eval("BranchCode") %>' />
                    <asp:RequiredFieldValidator ID="rfvBranchCode" runat="server" ControlToValidate="txtBranchCode"
                        ErrorMessage="Enter the branch code." Display="Dynamic" ValidationGroup="Branch" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Branch name" SortExpression="BranchName">
                <ItemTemplate>
                    <asp:Label ID="lblBranchName" runat="server" Text='<%# Eval("BranchName") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtBranchName" runat="server" MaxLength="200" Text='<%# Eval("BranchName") %>' />
                    <asp:RequiredFieldValidator ID="rfvBranchName" runat="server" ControlToValidate="txtBranchName"
                        ErrorMessage="Enter the branch name." Display="Dynamic" ValidationGroup="Branch" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                        ToolTip="Save" CommandName="Update" ValidationGroup="Branch" />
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
