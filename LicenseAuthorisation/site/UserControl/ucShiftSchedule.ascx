<%@ Control Language="C#" Inherits="UserControl_ucShiftSchedule" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<style type="text/css">
    #divShiftPlanner table { border-collapse: collapse; }
    #divShiftPlanner td.tablecell, #divShiftPlanner td.gridheading { border: 1px solid #c0c8d0; padding: 0; text-align: center; }
    #divShiftPlanner div.plancell { cursor: pointer; }
    #divShiftPlanner div.selected { outline: 2px solid #333; }
</style>
<script type="text/javascript">
    // The working rule "combo": the text box shows the ticked rules, the hidden field holds their
    // values, and the "all" box is ticked when every rule is.
    function GetWorkingRuleItems(listId) {
        var list = document.getElementById(listId);
        return list ? list.getElementsByTagName('input') : [];
    }
    function UpdateWorkingRuleText(listId, txtId, hidId) {
        var items = GetWorkingRuleItems(listId), texts = [], values = [], all = items.length > 0;
        for (var i = 0; i < items.length; i++) {
            if (items[i].checked) {
                var label = document.querySelector('label[for="' + items[i].id + '"]');
                texts.push(label ? label.innerHTML : '');
                values.push(items[i].value);
            } else {
                all = false;
            }
        }
        document.getElementById(txtId).value = texts.join(', ');
        document.getElementById(hidId).value = values.join(',');
        return all;
    }
    // Set on the check box list (chkWorkingRule) by the code.
    function CheckItem(allId, listId, txtId, hidId) {
        document.getElementById(allId).checked = UpdateWorkingRuleText(listId, txtId, hidId);
    }
    // Set on the "all" box (chkCreatorAll) by the code.
    function CheckAllItem(allId, listId, txtId, hidId) {
        var checkAll = document.getElementById(allId).checked, items = GetWorkingRuleItems(listId);
        for (var i = 0; i < items.length; i++) {
            items[i].checked = checkAll;
        }
        UpdateWorkingRuleText(listId, txtId, hidId);
    }
    function ToggleWorkingRuleList() {
        var div = document.getElementById('divWorkingRuleList');
        div.style.display = div.style.display == 'none' ? 'block' : 'none';
        return false;
    }

    // Run by the code after every load (startup script): marks the day cells that can be clicked
    // (their panel id starts with "divplan_").
    function OnEmployeeFilterOptionChange(reset) {
        var planner = document.getElementById('divShiftPlanner');
        if (!planner) {
            return;
        }
        var divs = planner.getElementsByTagName('div');
        for (var i = 0; i < divs.length; i++) {
            if ((divs[i].id || '').indexOf('divplan_') >= 0) {
                divs[i].className = 'plancell';
            }
        }
    }

    // The code sets this on every weekday cell of an employee:
    // divplanClick(this, <EmployeeId>, '<short date>'). The panel id is
    // "divplan_<EmployeeId>_<short date>__<ShiftScheduleID>" ("" after "__" for a day without shift).
    // The click selects the cell and shows what it holds.
    function divplanClick(element, employeeId, date) {
        var id = element.id || '';
        var parts = id.substring(id.indexOf('divplan_')).split('__');
        var shiftScheduleId = parts.length > 1 ? parts[parts.length - 1] : '';
        var row = element.parentNode ? element.parentNode.parentNode : null;
        var number = row && row.cells && row.cells.length > 1 ? (row.cells[0].innerText || row.cells[0].textContent) : '';
        var name = row && row.cells && row.cells.length > 1 ? (row.cells[1].innerText || row.cells[1].textContent) : '';
        var planner = document.getElementById('divShiftPlanner');
        var divs = planner ? planner.getElementsByTagName('div') : [];
        for (var i = 0; i < divs.length; i++) {
            if (divs[i].className == 'plancell selected') {
                divs[i].className = 'plancell';
            }
        }
        element.className = 'plancell selected';
        document.getElementById('spnSelectedShift').innerHTML =
            (number + ' ' + name).replace(/^\s+|\s+$/g, '') + ' (' + employeeId + '), ' + date + ': '
            + (shiftScheduleId != '' ? 'shift allocated (schedule ' + shiftScheduleId + ')' : 'no shift allocated');
    }
</script>
<div class="shiftschedule">
    <h2>Shift schedule</h2>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <%-- Read-only (the code adds the attribute): chosen through the calendar. --%>
        <asp:Label ID="lblFromDate" runat="server" AssociatedControlID="txtFromDate" Text="From date" />
        <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" Width="90" />
        <ajaxToolkit:CalendarExtender ID="ceFromDate" runat="server" TargetControlID="txtFromDate" />
        <asp:Label ID="lblToDate" runat="server" AssociatedControlID="txtToDate" Text="To date" />
        <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" Width="90" />
        <ajaxToolkit:CalendarExtender ID="ceToDate" runat="server" TargetControlID="txtToDate" />
        <br />
        <%-- Filled by the code: "All Company", "All Department", "All Payroll Period" (empty values) first. --%>
        <asp:Label ID="lblCompany" runat="server" AssociatedControlID="ddlCompany" Text="Company" />
        <asp:DropDownList ID="ddlCompany" runat="server" />
        <asp:Label ID="lblDepartment" runat="server" AssociatedControlID="ddlDepartment" Text="Department" />
        <asp:DropDownList ID="ddlDepartment" runat="server" />
        <asp:Label ID="lblPayPeriod" runat="server" AssociatedControlID="ddlPayPeriod" Text="Payroll period" />
        <asp:DropDownList ID="ddlPayPeriod" runat="server" />
        <asp:Label ID="lblOrderBy" runat="server" AssociatedControlID="ddlOrderBy" Text="Order by" />
        <%-- The value is the employee query's sort expression (always ascending). --%>
        <asp:DropDownList ID="ddlOrderBy" runat="server">
            <asp:ListItem Value="EmployeeName" Text="Name" />
            <asp:ListItem Value="ClockingNumber" Text="Number" />
        </asp:DropDownList>
        <br />
        <asp:Label ID="lblWorkingRule" runat="server" AssociatedControlID="txtCreatorCombo" Text="Working rules" />
        <asp:TextBox ID="txtCreatorCombo" runat="server" Width="300" onclick="return ToggleWorkingRuleList();" />
        <asp:HiddenField ID="hidCreatorVal" runat="server" />
        <div id="divWorkingRuleList" style="display: none">
            <asp:CheckBox ID="chkCreatorAll" runat="server" Text="All" />
            <asp:CheckBoxList ID="chkWorkingRule" runat="server" RepeatLayout="Table" />
        </div>
        <br />
        <%-- Disabled by the code for users without view rights. --%>
        <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
    </div>
    <table style="table-layout: fixed; width: 100%">
        <tr>
            <td id="tdBookingList" runat="server">
                <%-- The code draws the schedule here: one row per employee, one cell per day, a day
                     with a shift in red, weekends greyed. --%>
                <div id="divShiftPlanner">
                    <asp:Panel ID="pnlCustomTable" runat="server" Width="100%" ScrollBars="Auto" />
                </div>
                <p><span id="spnSelectedShift"></span></p>
                <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
            </td>
        </tr>
    </table>
</div>
