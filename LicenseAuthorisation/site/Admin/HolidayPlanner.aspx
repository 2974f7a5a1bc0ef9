<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_HolidayPlanner" Title="Leave Planner" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <style type="text/css">
        #divPlanner table { border-collapse: collapse; }
        #divPlanner td.tablecell, #divPlanner td.gridheading { border: 1px solid #c0c8d0; padding: 0; text-align: center; }
        #divPlanner div.booked { cursor: pointer; }
    </style>
    <script type="text/javascript">
        // The encoded "Data" query value of HolidayPlanningInfoPopup.aspx for each booking drawn in
        // the planner, by its AbsenceBookingID (the id after "__" in a day cell's panel id).
        var holidayPlanningInfoData = {};
<% if (dtBookingData != null) {
       System.Collections.Generic.HashSet<string> bookingIds = new System.Collections.Generic.HashSet<string>();
       foreach (System.Data.DataRow drBooking in dtBookingData.Rows) {
           string bookingId = Convert.ToString(drBooking["AbsenceBookingID"]);
           if (bookingId == "" || !bookingIds.Add(bookingId)) continue; %>
        holidayPlanningInfoData['<%= bookingId %>'] = '<%= clsQueryString.QueryStringEncode("ID=" + bookingId) %>';
<%     }
   } %>

        // The absence code "combo": the text box shows the ticked codes, the hidden field holds
        // their values, and the "all" box is ticked when every code is.
        function GetAbsenceCodeItems(listId) {
            var list = document.getElementById(listId);
            return list ? list.getElementsByTagName('input') : [];
        }
        function UpdateAbsenceCodeText(listId, txtId, hidId) {
            var items = GetAbsenceCodeItems(listId), texts = [], values = [], all = items.length > 0;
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
            document.getElementById(allId).checked = UpdateAbsenceCodeText(listId, txtId, hidId);
        }
        function CheckAllItem(allId, listId, txtId, hidId) {
            var checkAll = document.getElementById(allId).checked, items = GetAbsenceCodeItems(listId);
            for (var i = 0; i < items.length; i++) {
                items[i].checked = checkAll;
            }
            UpdateAbsenceCodeText(listId, txtId, hidId);
        }
        function ToggleAbsenceCodeList() {
            var div = document.getElementById('divAbsenceCodeList');
            div.style.display = div.style.display == 'none' ? 'block' : 'none';
            return false;
        }

        // The booking id of a day cell's panel ("divplan_<EmployeeId>_<date>__<AbsenceBookingID>"),
        // or "" for a free day.
        function GetPlannerBookingId(element) {
            var id = element.id || '';
            var start = id.indexOf('divplan_');
            if (start < 0) {
                return '';
            }
            var parts = id.substring(start).split('__');
            return parts.length > 1 ? parts[parts.length - 1] : '';
        }

        // Run by the code after every load: marks the booked day cells as clickable.
        function OnEmployeeFilterOptionChange() {
            var planner = document.getElementById('divPlanner');
            if (!planner) {
                return;
            }
            var divs = planner.getElementsByTagName('div');
            for (var i = 0; i < divs.length; i++) {
                var bookingId = GetPlannerBookingId(divs[i]);
                if (bookingId != '' && holidayPlanningInfoData[bookingId]) {
                    divs[i].className = 'booked';
                    divs[i].title = 'Show the booking';
                }
            }
        }

        // A click on a booked day opens its details in the frame below.
        function OnPlannerClick(e) {
            var element = (e || window.event).target || (e || window.event).srcElement;
            while (element && element.id != 'divPlanner') {
                var bookingId = GetPlannerBookingId(element);
                if (bookingId != '') {
                    ShowHolidayPlanningInfoPopup(bookingId);
                    return;
                }
                element = element.parentNode;
            }
        }
        function ShowHolidayPlanningInfoPopup(bookingId) {
            var data = holidayPlanningInfoData[bookingId];
            if (!data) {
                return false;
            }
            document.getElementById('ifrHolidayPlanningInfoPopup').src = 'HolidayPlanningInfoPopup.aspx?Data=' + data;
            document.getElementById('divHolidayPlanningInfoPopup').style.display = 'block';
            return false;
        }
        function CloseHolidayPlanningInfoPopup() {
            document.getElementById('divHolidayPlanningInfoPopup').style.display = 'none';
            document.getElementById('ifrHolidayPlanningInfoPopup').src = 'about:blank';
            return false;
        }
    </script>
    <h2>Leave planner</h2>
    <p>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <div class="search">
        <asp:Label ID="lblFromDate" runat="server" AssociatedControlID="txtFromDate" Text="From date" />
        <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" Width="90" />
        <ajaxToolkit:CalendarExtender ID="ceFromDate" runat="server" TargetControlID="txtFromDate" />
        <asp:RequiredFieldValidator ID="rfvFromDate" runat="server" ControlToValidate="txtFromDate"
            ErrorMessage="Enter the from date." Display="Dynamic" ValidationGroup="vgPlanner" />
        <asp:Label ID="lblToDate" runat="server" AssociatedControlID="txtToDate" Text="To date" />
        <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" Width="90" />
        <ajaxToolkit:CalendarExtender ID="ceToDate" runat="server" TargetControlID="txtToDate" />
        <asp:RequiredFieldValidator ID="rfvToDate" runat="server" ControlToValidate="txtToDate"
            ErrorMessage="Enter the to date." Display="Dynamic" ValidationGroup="vgPlanner" />
        <br />
        <asp:Label ID="lblCompany" runat="server" AssociatedControlID="ddlCompany" Text="Company" />
        <asp:DropDownList ID="ddlCompany" runat="server" />
        <asp:Label ID="lblDepartment" runat="server" AssociatedControlID="ddlDepartment" Text="Department" />
        <asp:DropDownList ID="ddlDepartment" runat="server" />
        <asp:Label ID="lblPayPeriod" runat="server" AssociatedControlID="ddlPayPeriod" Text="Payroll period" />
        <asp:DropDownList ID="ddlPayPeriod" runat="server" />
        <asp:Label ID="lblOrderBy" runat="server" AssociatedControlID="ddlOrderBy" Text="Order by" />
        <%-- The value is the planner query's sort expression. --%>
        <asp:DropDownList ID="ddlOrderBy" runat="server">
            <asp:ListItem Value="EmployeeName" Text="Name" />
            <asp:ListItem Value="ClockingNumber" Text="Number" />
            <asp:ListItem Value="EmployeeCode" Text="Employee code" />
        </asp:DropDownList>
        <br />
        <asp:Label ID="lblAbsenceCode" runat="server" AssociatedControlID="txtCreatorCombo" Text="Absence codes" />
        <asp:TextBox ID="txtCreatorCombo" runat="server" Width="300" onclick="return ToggleAbsenceCodeList();" />
        <asp:HiddenField ID="hidCreatorVal" runat="server" />
        <div id="divAbsenceCodeList" style="display: none">
            <asp:CheckBox ID="chkCreatorAll" runat="server" Text="All" />
            <asp:CheckBoxList ID="chkAbsenceCode" runat="server" RepeatLayout="Table" />
        </div>
        <br />
        <asp:Button ID="btnGo" runat="server" Text="Go" ValidationGroup="vgPlanner" OnClick="btnGo_Click" />
        <a id="lnkAbsenceColourCodes" href="<%= ResolveUrl("~/Common/absencecolorcodelist.aspx") %>" target="_blank">Absence colour codes</a>
    </div>
    <table style="table-layout: fixed; width: 100%">
        <tr>
            <td id="tdBookingList" runat="server">
                <%-- The code draws the planner here: one row per employee, one cell per day, a booked
                     day in its absence code's colour; a click on it shows the booking. --%>
                <div id="divPlanner" onclick="OnPlannerClick(event);">
                    <asp:Panel ID="pnlCustomTable" runat="server" Width="100%" ScrollBars="Auto" />
                </div>
                <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
            </td>
        </tr>
    </table>
    <div id="divHolidayPlanningInfoPopup" style="display: none">
        <iframe id="ifrHolidayPlanningInfoPopup" src="about:blank" width="450" height="300" frameborder="0"></iframe>
        <br />
        <a href="#" onclick="return CloseHolidayPlanningInfoPopup();">Close</a>
    </div>
</asp:Content>
