<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Common_addaclocking" Title="Add a Clocking" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Linked from the menu and from Quick add (UserControl/ucQuickAdd.ascx). One or more clockings of one
         employee on one day; Save calls window.parent.Refresh(), which is this page's own Refresh below when
         it is not in a frame: it reloads the page empty and says the clockings were saved. --%>
    <style type="text/css">
        .gvHide { display: none; }
    </style>
    <script type="text/javascript">
        function ConfirmDeleteMessage() {
            return confirm('Are you sure you want to delete this clocking?');
        }
        function Refresh() {
            window.location.replace(window.location.pathname + '?saved=1');
        }
    </script>
    <h2>Add a clocking</h2>
    <p>
        <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
        <span id="spnSaved" class="message" style="display: none">The clockings have been saved.</span>
    </p>
    <table>
        <tr>
            <td><asp:Label ID="lblEmployee" runat="server" AssociatedControlID="ddlEmployee" Text="Employee" /></td>
            <td>
                <%-- Filled by the code: "Select Employee" (empty value), then EmployeeName / EmployeeId. --%>
                <asp:DropDownList ID="ddlEmployee" runat="server" />
                <asp:RequiredFieldValidator ID="rfvEmployee" runat="server" ControlToValidate="ddlEmployee" InitialValue=""
                    ErrorMessage="Select the employee." Text="*" Display="Dynamic" ValidationGroup="vgAddClocking" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblClockingDate" runat="server" AssociatedControlID="txtClockingDate" Text="Clocking date" /></td>
            <td>
                <asp:TextBox ID="txtClockingDate" runat="server" Width="100" />
                <ajaxToolkit:CalendarExtender ID="ceClockingDate" runat="server" TargetControlID="txtClockingDate" />
                <asp:RequiredFieldValidator ID="rfvClockingDate" runat="server" ControlToValidate="txtClockingDate"
                    ErrorMessage="Select the clocking date." Text="*" Display="Dynamic" ValidationGroup="vgAddClocking" />
            </td>
        </tr>
    </table>
    <%-- Cells[2] must stay the ActualClockingID (hidden by CSS, not Visible=false, so its text is kept on postback). --%>
    <asp:GridView ID="gvClockingData" runat="server" AutoGenerateColumns="false" DataKeyNames="ActualClockingID"
        OnRowDataBound="gvClockingData_RowDataBound" OnRowDeleting="gvClockingData_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Clocking (hh:mm)">
                <ItemTemplate>
                    <asp:TextBox ID="txtClocking" runat="server" MaxLength="5" Width="60"
                        Text='<%# Eval("ClockingDateTime", "{0:HH:mm}") %>' />
                    <ajaxToolkit:MaskedEditExtender ID="meeClocking" runat="server" TargetControlID="txtClocking" />
                    <asp:RequiredFieldValidator ID="rfvClocking" runat="server" ControlToValidate="txtClocking"
                        ErrorMessage="Enter the clocking time." Text="*" Display="Dynamic" ValidationGroup="vgAddClocking" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate>
                    <asp:ImageButton ID="ibDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="Delete" CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="ActualClockingID" HeaderText="ID">
                <HeaderStyle CssClass="gvHide" />
                <ItemStyle CssClass="gvHide" />
            </asp:BoundField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No clockings." />
        </EmptyDataTemplate>
    </asp:GridView>
    <asp:ValidationSummary ID="vsAddClocking" runat="server" ValidationGroup="vgAddClocking" CssClass="error" />
    <asp:Button ID="btnAddClockingData" runat="server" Text="Add another clocking" CausesValidation="false" OnClick="btnAddClockingData_Click" />
    <asp:Button ID="btnSaveClockingData" runat="server" Text="Save" ValidationGroup="vgAddClocking" OnClick="btnSaveClockingData_Click" />
    <script type="text/javascript">
        if (/[?&]saved=1(&|$)/.test(window.location.search)) {
            document.getElementById('spnSaved').style.display = 'inline';
        }
    </script>
</asp:Content>
