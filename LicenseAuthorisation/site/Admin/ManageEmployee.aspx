<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_ManageEmployee" Title="Employee List" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // The CSV export runs in EmployeeExportPopup.aspx, shown in the frame below. That page
        // reads the search from session and, once the file is made, calls
        // window.parent.DownloadCSVData() and then window.parent.Refresh().
        function ShowEmployeeExportPopup() {
            document.getElementById('LoadingDiv').style.display = 'block';
            document.getElementById('ifrEmployeeExportPopup').src = 'EmployeeExportPopup.aspx';
            document.getElementById('divEmployeeExportPopup').style.display = 'block';
            return false;
        }
        // Posts the hidden button back: btnDownloadCSV_Click sends the CSV text kept in session.
        function DownloadCSVData() {
            document.getElementById('spnDownloadCSV').getElementsByTagName('input')[0].click();
        }
        // Closes the export popup.
        function Refresh() {
            document.getElementById('divEmployeeExportPopup').style.display = 'none';
            document.getElementById('ifrEmployeeExportPopup').src = 'about:blank';
            document.getElementById('LoadingDiv').style.display = 'none';
        }
    </script>
    <h2>Employees</h2>
    <p>
        <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
        <asp:Label ID="lblsuccessMail" runat="server" CssClass="message" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchEmployeeCode" runat="server" AssociatedControlID="txtSearchEmployeeCode" Text="Employee code" />
        <asp:TextBox ID="txtSearchEmployeeCode" runat="server" MaxLength="50" />
        <asp:Label ID="lblSearchFirstName" runat="server" AssociatedControlID="txtSearchFirstName" Text="First name" />
        <asp:TextBox ID="txtSearchFirstName" runat="server" MaxLength="100" />
        <asp:Label ID="lblSearchLastName" runat="server" AssociatedControlID="txtSearchLastName" Text="Last name" />
        <asp:TextBox ID="txtSearchLastName" runat="server" MaxLength="100" />
        <asp:Label ID="lblSearchClockingNumber" runat="server" AssociatedControlID="txtSearchClockingNumber" Text="Clocking number" />
        <asp:TextBox ID="txtSearchClockingNumber" runat="server" MaxLength="50" />
        <br />
        <asp:Label ID="lblSearchCompany" runat="server" AssociatedControlID="ddlCompany" Text="Company" />
        <asp:DropDownList ID="ddlCompany" runat="server" />
        <asp:Label ID="lblSearchBranch" runat="server" AssociatedControlID="ddlBranch" Text="Branch" />
        <asp:DropDownList ID="ddlBranch" runat="server" />
        <asp:Label ID="lblSearchDepartment" runat="server" AssociatedControlID="ddlDepartment" Text="Department" />
        <asp:DropDownList ID="ddlDepartment" runat="server" />
        <asp:Label ID="lblSearchStatus" runat="server" AssociatedControlID="ddlStatus" Text="Status" />
        <asp:DropDownList ID="ddlStatus" runat="server">
            <asp:ListItem Value="" Text="All" />
            <asp:ListItem Value="C" Text="Current" />
            <asp:ListItem Value="T" Text="Terminated" />
        </asp:DropDownList>
        <br />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
        <asp:ImageButton ID="imgBtnExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel"
            ToolTip="Export to Excel" CausesValidation="false" OnClick="imgBtnExport_Click" />
        <asp:ImageButton ID="imgBtnCsvExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to CSV"
            ToolTip="Export to CSV" CausesValidation="false" OnClientClick="return ShowEmployeeExportPopup();" />
        <span id="spnDownloadCSV" style="display: none">
            <asp:Button ID="btnDownloadCSV" runat="server" Text="Download CSV" CausesValidation="false" OnClick="btnDownloadCSV_Click" />
        </span>
    </div>
    <div id="divEmployeeExportPopup" style="display: none">
        <iframe id="ifrEmployeeExportPopup" src="about:blank" width="500" height="250" frameborder="0"></iframe>
        <br />
        <a href="#" onclick="Refresh(); return false;">Close</a>
    </div>
    <%-- The code hides columns 9 to 11 (edit, terminate, delete) for the Excel export: keep this order. --%>
    <asp:GridView ID="gvEmployeeList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="EmployeeId" OnRowDataBound="gvEmployeeList_RowDataBound"
        OnSorting="gvEmployeeList_Sorting" OnRowCommand="gvEmployeeList_RowCommand">
        <Columns>
            <asp:BoundField DataField="EmployeeCode" HeaderText="Employee code" SortExpression="EmployeeCode" />
            <asp:BoundField DataField="FirstName" HeaderText="First name" SortExpression="FirstName" />
            <asp:BoundField DataField="LastName" HeaderText="Last name" SortExpression="LastName" />
            <asp:BoundField DataField="ClockingNumber" HeaderText="Clocking number" SortExpression="ClockingNumber" />
            <asp:BoundField DataField="CompanyName" HeaderText="Company" SortExpression="CompanyName" />
            <asp:BoundField DataField="BranchName" HeaderText="Branch" SortExpression="BranchName" />
            <asp:BoundField DataField="DepartmentName" HeaderText="Department" SortExpression="DepartmentName" />
            <asp:BoundField DataField="DesignationName" HeaderText="Designation" SortExpression="DesignationName" />
            <asp:TemplateField HeaderText="Status" SortExpression="EmployeeStatus">
                <ItemTemplate>
                    <asp:Label ID="lblEmployeeStatus" runat="server"
                        Text='<%# Convert.ToString(Eval("EmployeeStatus")) == "T" ? "Terminated" : "Current" %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Edit">
                <ItemTemplate>
                    <asp:ImageButton ID="btnEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                        ToolTip="Edit" CommandName="EditItem" CommandArgument='<%# Eval("EmployeeId") %>' CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Terminate">
                <ItemTemplate>
                    <asp:ImageButton ID="lnkDeleteUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Terminate"
                        ToolTip="Terminate" CommandName="terminateItem" CommandArgument='<%# Eval("EmployeeId") %>' CausesValidation="false"
                        OnClientClick="return confirm('Are you sure you want to terminate this employee?');" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate>
                    <asp:ImageButton ID="lnkDeleteEmployee" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="deleteItem" CommandArgument='<%# Eval("EmployeeId") %>' CausesValidation="false"
                        OnClientClick="return confirm('Are you sure you want to delete this employee?');" />
                    <img id="lnkDeleteEmployeeDisabled" runat="server" src="~/images/disable_delete.png" alt="Delete"
                        title="You do not have sufficient rights to delete this record." visible="false" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</asp:Content>
