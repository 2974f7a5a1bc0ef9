<%@ Control Language="C#" Inherits="UserControl_ucGrade" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<div class="grades">
    <h2>Grades</h2>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchGradeCode" runat="server" AssociatedControlID="txtSearchGradeCode" Text="Grade code" />
        <asp:TextBox ID="txtSearchGradeCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchGradeName" runat="server" AssociatedControlID="txtSearchGradeName" Text="Grade name" />
        <asp:TextBox ID="txtSearchGradeName" runat="server" MaxLength="200" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <asp:GridView ID="gvGrade" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="GradeId" OnRowDataBound="gvGrade_RowDataBound" OnSorting="gvGrade_Sorting"
        OnRowEditing="gvGrade_RowEditing" OnRowCancelingEdit="gvGrade_RowCancelingEdit"
        OnRowUpdating="gvGrade_RowUpdating" OnRowDeleting="gvGrade_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Grade code" SortExpression="GradeCode">
                <ItemTemplate>
                    <asp:Label ID="lblGradeCode" runat="server" Text='<%# Eval("GradeCode") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtGradeCode" runat="server" MaxLength="50" Text='<%# Eval("GradeCode") %>' />
                    <asp:RequiredFieldValidator ID="rfvGradeCode" runat="server" ControlToValidate="txtGradeCode"
                        ErrorMessage="Enter the grade code." Display="Dynamic" ValidationGroup="Grade" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Grade name" SortExpression="GradeName">
                <ItemTemplate>
                    <asp:Label ID="lblGradeName" runat="server" Text='<%# Eval("GradeName") %>' />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:TextBox ID="txtGradeName" runat="server" MaxLength="200" Text='<%# Eval("GradeName") %>' />
                    <asp:RequiredFieldValidator ID="rfvGradeName" runat="server" ControlToValidate="txtGradeName"
                        ErrorMessage="Enter the grade name." Display="Dynamic" ValidationGroup="Grade" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                        ToolTip="Save" CommandName="Update" ValidationGroup="Grade" />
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
