<%@ Page Language="C#" MasterPageFile="~/MasterPage/EmployeeInformation.master" Inherits="Admin_ShiftPlannerEmployee" Title="My Schedule" %>
<%@ Register Assembly="DayPilot" Namespace="DayPilot.Web.Ui" TagPrefix="DayPilot" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The signed-in employee's own rota, read-only: the employee portal's twin of Admin/ShiftPlanner.aspx
         without its filters, popups, menus' actions, copy/paste and publishing. --%>
    <style type="text/css">
        .planner_ShiftCell { padding: 1px 2px; }
    </style>
    <script type="text/javascript">
        // The date boxes are read-only: this asks for the date of the box just before the button.
        function PickDate(button) {
            var box = button.previousElementSibling;
            var value = prompt('Date (<%= System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern %>)', box.value);
            if (value != null) { box.value = value; }
            return false;
        }

        // Run by the code after every load (the admin rota's employee filter); this page has no
        // employee filter, the rota being the signed-in employee's own, so there is nothing to do.
        function OnEmployeeFilterOptionChange(isChanged) {
        }

        // The working rule "combo": the text box shows the ticked rules, the hidden field holds
        // their ids, and the "all" box is ticked when every rule is.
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
        function CheckItem(allId, listId, txtId, hidId) {
            document.getElementById(allId).checked = UpdateWorkingRuleText(listId, txtId, hidId);
        }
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
    </script>
    <h2>My schedule</h2>
    <p>
        <asp:Label ID="lblErrorMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblFromDate" runat="server" AssociatedControlID="txtFromDate" Text="From date" />
        <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" Width="90" /><asp:ImageButton ID="ibFromDate" runat="server"
            ImageUrl="~/images/blank.png" AlternateText="Pick" ToolTip="Pick the from date" CausesValidation="false"
            Width="14" Height="14" BorderStyle="Solid" BorderWidth="1" BorderColor="#666666" OnClientClick="return PickDate(this);" />
        <asp:RequiredFieldValidator ID="rfvFromDate" runat="server" ControlToValidate="txtFromDate"
            ErrorMessage="Enter the from date." Display="Dynamic" ValidationGroup="vgPlanner" />
        <asp:Label ID="lblToDate" runat="server" AssociatedControlID="txtToDate" Text="To date" />
        <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" Width="90" /><asp:ImageButton ID="ibToDate" runat="server"
            ImageUrl="~/images/blank.png" AlternateText="Pick" ToolTip="Pick the to date" CausesValidation="false"
            Width="14" Height="14" BorderStyle="Solid" BorderWidth="1" BorderColor="#666666" OnClientClick="return PickDate(this);" />
        <asp:Label ID="lblDays" runat="server" AssociatedControlID="txtDays" Text="Days" />
        <asp:TextBox ID="txtDays" runat="server" MaxLength="3" Width="40" />
        <asp:CompareValidator ID="cvDays" runat="server" ControlToValidate="txtDays" Operator="DataTypeCheck" Type="Integer"
            ErrorMessage="Enter the days as a whole number." Display="Dynamic" ValidationGroup="vgPlanner" />
        <br />
        <asp:Label ID="lblWorkingRule" runat="server" AssociatedControlID="txtCreatorCombo" Text="Working rules" />
        <asp:TextBox ID="txtCreatorCombo" runat="server" Width="300" onclick="return ToggleWorkingRuleList();" />
        <asp:HiddenField ID="hidCreatorVal" runat="server" />
        <div id="divWorkingRuleList" style="display: none">
            <asp:CheckBox ID="chkCreatorAll" runat="server" Text="All" />
            <asp:CheckBoxList ID="chkWorkingRule" runat="server" RepeatLayout="Table" />
        </div>
        <br />
        <asp:Button ID="btnGo" runat="server" Text="Go" ValidationGroup="vgPlanner" OnClick="btnGo_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
    </div>
    <div id="divShiftPlanner" runat="server">
        <p>
            <asp:ImageButton ID="imgBtnExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export as image"
                ToolTip="Export as image" CausesValidation="false" OnClick="imgBtnExport_Click" />
            <asp:ImageButton ID="imgBtnExcelExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel"
                ToolTip="Export to Excel" CausesValidation="false" OnClick="imgBtnExcelExport_Click" />
        </p>
        <%-- One row: the employee (table 0: EmployeeId, ClockingNumber, EmployeeName), one column per day;
             events are table 2's rows, one a shift (two for a split shift, ShiftNumber 1 and 2). The code
             gives shifts the menu cmSpecial and other events cmCommon: both are empty here, the rota being
             read-only for the employee. "Details" shows the shift's times and roles (DayPilotBubble1). --%>
        <DayPilot:DayPilotScheduler ID="DayPilotScheduler1" runat="server"
            DataStartField="ScheduleDate" DataEndField="ScheduleEndDate" DataValueField="ShiftScheduleID" DataResourceField="EmployeeId"
            DataTagFields="ShiftScheduleID,IsSplitShift,ShiftNumber,StartTime,EndTime,StartTime2,EndTime2,DisplayColor,IsMainShift,RoleName,Role2Name"
            BubbleID="DayPilotBubble1" RowHeaderColumnWidths="50,150" CellWidth="90"
            OnBeforeEventRender="DayPilotScheduler1_BeforeEventRender" OnBeforeResHeaderRender="DayPilotScheduler1_BeforeResHeaderRender"
            OnEventMenuClick="DayPilotScheduler1_EventMenuClick" />
    </div>
    <DayPilot:DayPilotMenu ID="cmSpecial" runat="server" ClientObjectName="cmSpecial" />
    <DayPilot:DayPilotMenu ID="cmCommon" runat="server" ClientObjectName="cmCommon" />
    <DayPilot:DayPilotBubble ID="DayPilotBubble1" runat="server" OnRenderEventBubble="DayPilotBubble1_RenderEventBubble" />
</asp:Content>
