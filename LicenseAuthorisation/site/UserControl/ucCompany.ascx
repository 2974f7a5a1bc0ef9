<%@ Control Language="C#" Inherits="UserControl_ucCompany" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<div class="companies">
    <h2>Companies</h2>
    <p>
        <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
        <asp:Label ID="lblsuccessMail" runat="server" CssClass="message" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchCompanyCode" runat="server" AssociatedControlID="txtSearchCompanyCode" Text="Company code" />
        <asp:TextBox ID="txtSearchCompanyCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchCompanyName" runat="server" AssociatedControlID="txtSearchCompanyName" Text="Company name" />
        <asp:TextBox ID="txtSearchCompanyName" runat="server" MaxLength="100" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
    </div>
    <asp:GridView ID="gvCompanyList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="CompanyID" OnRowDataBound="gvCompanyList_RowDataBound"
        OnSorting="gvCompanyList_Sorting" OnRowCommand="gvCompanyList_RowCommand">
        <Columns>
            <asp:BoundField DataField="CompanyCode" HeaderText="Company code" SortExpression="CompanyCode" />
            <asp:BoundField DataField="CompanyName" HeaderText="Company name" SortExpression="CompanyName" />
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="btnEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="EditItem" CommandArgument='<%# Eval("CompanyID") %>' CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate>
                    <asp:ImageButton ID="lnkDeleteUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="deleteItem" CommandArgument='<%# Eval("CompanyID") %>' CausesValidation="false"
                        OnClientClick="return confirm('Are you sure you want to delete this company?');" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</div>
