<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_TimeCategory" Title="Categories" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Categories</h2>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchCategoryCode" runat="server" AssociatedControlID="txtSearchCategoryCode" Text="Category code" />
        <asp:TextBox ID="txtSearchCategoryCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchCategoryName" runat="server" AssociatedControlID="txtSearchCategoryName" Text="Category name" />
        <asp:TextBox ID="txtSearchCategoryName" runat="server" MaxLength="200" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <asp:GridView ID="gvTimeCategory" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="TimeCategoryId" OnRowDataBound="gvTimeCategory_RowDataBound" OnSorting="gvTimeCategory_Sorting"
        OnRowEditing="gvTimeCategory_RowEditing" OnRowCancelingEdit="gvTimeCategory_RowCancelingEdit"
        OnRowUpdating="gvTimeCategory_RowUpdating" OnRowDeleting="gvTimeCategory_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Category code" SortExpression="CategoryCode">
                <ItemTemplate>
                    <asp:Label ID="lblCategoryCode" runat="server" Text='<%# Eval("CategoryCode") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtCategoryCode" runat="server" MaxLength="50" Text='<%# Eval("CategoryCode") %>' />
                    <asp:RequiredFieldValidator ID="rfvCategoryCode" runat="server" ControlToValidate="txtCategoryCode"
                        ErrorMessage="Enter the category code." Display="Dynamic" ValidationGroup="TimeCategory" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Category name" SortExpression="CategoryName">
                <ItemTemplate>
                    <asp:Label ID="lblCategoryName" runat="server" Text='<%# Eval("CategoryName") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtCategoryName" runat="server" MaxLength="200" Text='<%# Eval("CategoryName") %>' />
                    <asp:RequiredFieldValidator ID="rfvCategoryName" runat="server" ControlToValidate="txtCategoryName"
                        ErrorMessage="Enter the category name." Display="Dynamic" ValidationGroup="TimeCategory" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Description" SortExpression="Description">
                <ItemTemplate>
                    <asp:Label ID="lblDescription" runat="server" Text='<%# Eval("Description") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtDescription" runat="server" MaxLength="500" Text='<%# Eval("Description") %>' />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                        ToolTip="Save" CommandName="Update" ValidationGroup="TimeCategory" />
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
</asp:Content>
