<%@ Control Language="C#" Inherits="UserControl_ucQuickAdd" %>
<div class="quickadd">
    Quick add:
    <asp:HyperLink ID="btnAddEmployee" runat="server" NavigateUrl="~/Admin/Employee.aspx" Text="Employee" ToolTip="Add an employee" />
    |
    <asp:HyperLink ID="btnAddHoliday" runat="server" NavigateUrl="~/Admin/AbsenceWizard.aspx" Text="Holiday" ToolTip="Book an absence" />
    |
    <asp:HyperLink ID="btnAddClocking" runat="server" NavigateUrl="~/Common/addaclocking.aspx" Text="Clocking" ToolTip="Add a clocking" />
</div>
