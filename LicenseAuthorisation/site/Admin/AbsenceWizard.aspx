<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_AbsenceWizard" Title="InfoTime :: Absence Booking / Unbooking" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Books or unbooks absence for one or several employees over a date range, in four steps.
         Data (encoded, all optional): "ID=<AbsenceBookingHeaderID>" opens a booking for editing (step 2),
         "EID=<EmployeeId>&ADT=<date>" presets an employee and a day (step 2),
         "AbsenceBookingHeaderRequestID=<id>" loads an employee's leave request to approve (step 3, fields locked),
         "IsPopup=true" makes the code switch to ~/MasterPage/PopupMaster.master in Page_PreInit; both masters
         have ContentPlaceHolder1, so this one content serves both. In a popup, booking or unbooking calls
         Refresh() below, which refreshes the page that opened the popup. --%>
    <script type="text/javascript">
        // The code's start-up scripts put the cursor on the step just shown.
        function SetControlFocus(id) {
            var element = document.getElementById(id);
            if (element && element.focus) { element.focus(); }
        }

        // btnViewBookedAbsence (its onclick is set by the code): the booked absences list, in the whole
        // window when this page is a popup.
        function ViewBookedAbsence(isPopup) {
            var url = '<%= ResolveUrl("~/Admin/ViewBookedAbsences.aspx") %>';
            if (isPopup == 'true') { window.top.location.href = url; } else { window.location.href = url; }
            return false;
        }

        // Called (after a booking or unbooking in a popup) by the code's start-up script.
        function Refresh() {
            if (window.parent && window.parent !== window && typeof window.parent.Refresh == 'function') {
                window.parent.Refresh();
            } else if (window.opener && !window.opener.closed) {
                window.opener.location.reload();
                window.close();
            }
        }

        // The code's onclick may hand the check box or its wrapping span as "el".
        function GridCheckBox(el) {
            return el.tagName == 'INPUT' ? el : el.getElementsByTagName('input')[0];
        }

        function GridCheckBoxes(el, suffix) {
            var table = el;
            while (table && table.tagName != 'TABLE') { table = table.parentNode; }
            var boxes = [], inputs = table ? table.getElementsByTagName('input') : [];
            for (var i = 0; i < inputs.length; i++) {
                var id = inputs[i].id || '';
                if (inputs[i].type == 'checkbox' && id.substr(id.length - suffix.length) == suffix) { boxes.push(inputs[i]); }
            }
            return boxes;
        }

        // Header box of gvEmployeeList: ticks or clears every row.
        function SelectAllInGrid(el, suffix) {
            var all = GridCheckBox(el), boxes = GridCheckBoxes(all, suffix);
            for (var i = 0; i < boxes.length; i++) { boxes[i].checked = all.checked; }
        }

        // Row boxes of gvEmployeeList (onclick set in gvEmployeeList_RowDataBound): the header box is
        // ticked when every row is.
        function chkSelectDeselectInGrid(headerId, el, suffix) {
            var header = document.getElementById(headerId), boxes = GridCheckBoxes(GridCheckBox(el), suffix);
            var all = boxes.length > 0;
            for (var i = 0; i < boxes.length; i++) { if (!boxes[i].checked) { all = false; } }
            if (header) { header.checked = all; }
        }

        // The calendar buttons next to the dates (the text boxes are read-only).
        function PickDate(button) {
            var box = button.parentNode.getElementsByTagName('input')[0];
            if (box && !box.disabled) {
                var value = prompt('Date', box.value);
                if (value != null) { box.value = value; }
            }
            return false;
        }

        // cvBookingHours: hours "hh:mm" (or "hh.mm" in decimal mode), more than zero, at most 24.
        function ValidateBookingHours(source, args) {
            var match = /^\s*(\d{1,2})(?:[:.](\d{1,2}))?\s*$/.exec(args.Value.replace(/_/g, ''));
            var hours = match ? parseInt(match[1], 10) : 0, minutes = match && match[2] ? parseInt(match[2], 10) : 0;
            args.IsValid = match != null && hours + minutes > 0 && (hours < 24 || (hours == 24 && minutes == 0));
        }
    </script>
    <h2>Absence booking / unbooking</h2>
    <%-- The code enables and selects the steps by index (Tabs[0] to Tabs[3]): keep this order. --%>
    <ajaxToolkit:TabContainer ID="tcAbsenceWizard" runat="server">
        <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="1. Start">
            <ContentTemplate>
                <p><asp:Label ID="lblMessageStep1" runat="server" CssClass="message" /></p>
                <p>This wizard books absence for one or several employees over a date range, or removes booked absence.</p>
                <asp:Button ID="btnViewBookedAbsence" runat="server" Text="View booked absence" CausesValidation="false" />
                <asp:Button ID="btnNext1" runat="server" Text="Next" CausesValidation="false" OnClick="btnNext1_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="TabPanel2" runat="server" HeaderText="2. Employees">
            <ContentTemplate>
                <p><asp:Label ID="lblMessageStep2" runat="server" CssClass="error" /></p>
                <asp:UpdatePanel ID="upSearchEmployee" runat="server">
                    <ContentTemplate>
                        <%-- One search option at a time (EnableDisable clears the others). --%>
                        <asp:Panel ID="pnlFilter" runat="server" CssClass="search" DefaultButton="btnSearch">
                            <asp:RadioButton ID="rdoEmployeeCode" runat="server" GroupName="SearchBy" Text="Employee code" Checked="true"
                                AutoPostBack="true" OnCheckedChanged="rdoEmployeeCode_OnCheckedChanged" />
                            <asp:TextBox ID="txtEmployeeCode" runat="server" MaxLength="50" />
                            <br />
                            <asp:RadioButton ID="rdoCompany" runat="server" GroupName="SearchBy" Text="Company"
                                AutoPostBack="true" OnCheckedChanged="rdoCompany_OnCheckedChanged" />
                            <%-- Filled by the code: "All Company" (empty value), then CompanyName / CompanyID. --%>
                            <asp:DropDownList ID="ddlCompanySearch" runat="server" />
                            <br />
                            <asp:RadioButton ID="rdoDepartment" runat="server" GroupName="SearchBy" Text="Department"
                                AutoPostBack="true" OnCheckedChanged="rdoDepartment_OnCheckedChanged" />
                            <%-- Filled by the code: "All Department" (empty value), then DepartmentName / DepartmentId. --%>
                            <asp:DropDownList ID="ddlDepartmentSearch" runat="server" />
                            <br />
                            <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
                        </asp:Panel>
                        <%-- Column 1 is the employee code and column 2 the name (AddSelectedEmployee reads Cells[1] and Cells[2]). --%>
                        <asp:GridView ID="gvEmployeeList" runat="server" AutoGenerateColumns="false" DataKeyNames="EmployeeId"
                            OnRowDataBound="gvEmployeeList_RowDataBound">
                            <Columns>
                                <asp:TemplateField>
                                    <HeaderTemplate>
                                        <asp:CheckBox ID="chkEmployeeAll" runat="server" ToolTip="Select all" onclick="SelectAllInGrid(this, 'chkEmployeeSelect');" />
                                    </HeaderTemplate>
                                    <ItemTemplate>
                                        <asp:CheckBox ID="chkEmployeeSelect" runat="server" />
                                    </ItemTemplate>
                                </asp:TemplateField>
                                <asp:BoundField DataField="EmployeeCode" HeaderText="Employee code" />
                                <asp:BoundField DataField="EmployeeName" HeaderText="Employee name" />
                                <asp:BoundField DataField="CompanyName" HeaderText="Company" />
                                <asp:BoundField DataField="DepartmentName" HeaderText="Department" />
                            </Columns>
                            <EmptyDataTemplate>No employees found.</EmptyDataTemplate>
                        </asp:GridView>
                    </ContentTemplate>
                </asp:UpdatePanel>
                <asp:Button ID="btnPrevious2" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious2_Click" />
                <asp:Button ID="btnNext2" runat="server" Text="Next" CausesValidation="false" OnClick="btnNext2_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="TabPanel3" runat="server" HeaderText="3. Absence">
            <ContentTemplate>
                <p><asp:Label ID="lblMessageStep3" runat="server" CssClass="error" /></p>
                <asp:ValidationSummary ID="vsStep3" runat="server" CssClass="error" ValidationGroup="vgStep3" />
                <table>
                    <tr>
                        <td><asp:Label ID="lblAbsenceCode" runat="server" AssociatedControlID="ddlAbsenceCode" Text="Absence code" /></td>
                        <td>
                            <%-- Filled by the code: "Select absence code" (empty value), then AbsenceCode / AbsenceCodeID. --%>
                            <asp:DropDownList ID="ddlAbsenceCode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAbsenceCode_SelectedIndexChanged" />
                            <asp:RequiredFieldValidator ID="rfvAbsenceCode" runat="server" ControlToValidate="ddlAbsenceCode" InitialValue=""
                                ErrorMessage="Select the absence code." Text="*" Display="Dynamic" ValidationGroup="vgStep3" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblStartDate" runat="server" AssociatedControlID="txtStartDate" Text="Start date" /></td>
                        <td>
                            <%-- Read-only (the code adds the attribute): chosen through the calendar. --%>
                            <asp:TextBox ID="txtStartDate" runat="server" MaxLength="10" />
                            <asp:ImageButton ID="ibStartDate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Calendar"
                                ToolTip="Choose the start date" CausesValidation="false" OnClientClick="return PickDate(this);" />
                            <ajaxToolkit:CalendarExtender ID="ceStartDate" runat="server" TargetControlID="txtStartDate" />
                            <asp:RequiredFieldValidator ID="rfvStartDate" runat="server" ControlToValidate="txtStartDate"
                                ErrorMessage="Select the start date." Text="*" Display="Dynamic" ValidationGroup="vgStep3" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblEndDate" runat="server" AssociatedControlID="txtEndDate" Text="End date" /></td>
                        <td>
                            <asp:TextBox ID="txtEndDate" runat="server" MaxLength="10" />
                            <asp:ImageButton ID="ibEndDate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Calendar"
                                ToolTip="Choose the end date" CausesValidation="false" OnClientClick="return PickDate(this);" />
                            <ajaxToolkit:CalendarExtender ID="ceEndDate" runat="server" TargetControlID="txtEndDate" />
                            <asp:RequiredFieldValidator ID="rfvEndDate" runat="server" ControlToValidate="txtEndDate"
                                ErrorMessage="Select the end date." Text="*" Display="Dynamic" ValidationGroup="vgStep3" />
                            <asp:CompareValidator ID="cmDate" runat="server" ControlToValidate="txtEndDate" ControlToCompare="txtStartDate"
                                Operator="GreaterThanEqual" Type="Date" ErrorMessage="The end date must not be before the start date."
                                Text="*" Display="Dynamic" ValidationGroup="vgStep3" />
                        </td>
                    </tr>
                </table>
                <asp:UpdatePanel ID="upAbsentOn" runat="server">
                    <ContentTemplate>
                        <%-- EnableDisable sets and locks "Absent on" from the session's holiday/sick display unit:
                             days ("1", with full or half day) or hours ("2", with the booking hours). --%>
                        <table>
                            <tr>
                                <td><asp:Label ID="lblAbsentOn" runat="server" AssociatedControlID="ddlAbsentOn" Text="Absent on" /></td>
                                <td>
                                    <asp:DropDownList ID="ddlAbsentOn" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAbsentOn_SelectedIndexChanged">
                                        <asp:ListItem Value="1" Text="Days" />
                                        <asp:ListItem Value="2" Text="Hours" />
                                    </asp:DropDownList>
                                </td>
                            </tr>
                            <tr>
                                <td>Absent for</td>
                                <td>
                                    <%-- Values of clsEnum.BookingDayFullOrHalf. --%>
                                    <asp:DropDownList ID="ddlFullOrHalf" runat="server">
                                        <asp:ListItem Value="1" Text="Full day" />
                                        <asp:ListItem Value="0" Text="Half day" />
                                    </asp:DropDownList>
                                    <asp:TextBox ID="txtBookingHours" runat="server" MaxLength="5" Width="60" ToolTip="Booking hours" />
                                    <ajaxToolkit:MaskedEditExtender ID="meeBookingHours" runat="server" TargetControlID="txtBookingHours"
                                        Mask="99:99" MaskType="Time" UserTimeFormat="TwentyFourHour" AcceptAMPM="false" />
                                    <%-- InitialValue is the empty mask ("__.__" in decimal mode, set by the code): the text box is
                                         hidden, and empty, in days mode, and a server-side check of an empty value would then
                                         stop step 3. cvBookingHours checks the hours in the browser. --%>
                                    <asp:RequiredFieldValidator ID="rfvBookingHours" runat="server" ControlToValidate="txtBookingHours" InitialValue="__:__"
                                        ErrorMessage="Enter the booking hours." Text="*" Display="Dynamic" ValidationGroup="vgStep3" />
                                    <asp:CustomValidator ID="cvBookingHours" runat="server" ControlToValidate="txtBookingHours" ValidateEmptyText="true"
                                        ClientValidationFunction="ValidateBookingHours" ErrorMessage="Enter booking hours of more than zero and at most 24."
                                        Text="*" Display="Dynamic" ValidationGroup="vgStep3" />
                                </td>
                            </tr>
                        </table>
                    </ContentTemplate>
                </asp:UpdatePanel>
                <table>
                    <tr>
                        <td><asp:Label ID="lblComment" runat="server" AssociatedControlID="txtComment" Text="Comment" /></td>
                        <td>
                            <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" Rows="3" Columns="40" />
                            <asp:RegularExpressionValidator ID="revDescription" runat="server" ControlToValidate="txtComment"
                                ValidationExpression="^[\s\S]{0,500}$" ErrorMessage="The comment can have at most 500 characters."
                                Text="*" Display="Dynamic" ValidationGroup="vgStep3" />
                        </td>
                    </tr>
                </table>
                <asp:Button ID="btnPrevious3" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious3_Click" />
                <asp:Button ID="btnNext3" runat="server" Text="Next" ValidationGroup="vgStep3" OnClick="btnNext3_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="TabPanel4" runat="server" HeaderText="4. Summary">
            <ContentTemplate>
                <p><asp:Label ID="lblMessageStep4" runat="server" CssClass="error" /></p>
                <asp:ValidationSummary ID="vsAbsenceSummary" runat="server" CssClass="error" ValidationGroup="vgStep4" />
                <p><asp:Label ID="lblNoOfEmployeeSelected" runat="server" /></p>
                <table>
                    <tr><td>Absence code</td><td><asp:Label ID="lblAbsenceCodeSummary" runat="server" /></td></tr>
                    <tr><td>Start date</td><td><asp:Label ID="lblStartDateSummary" runat="server" /></td></tr>
                    <tr><td>End date</td><td><asp:Label ID="lblEndDateSummary" runat="server" /></td></tr>
                    <tr><td>Absent for</td><td><asp:Label ID="lblAbsentFor" runat="server" /></td></tr>
                </table>
                <%-- Rows in the order of the selected-employee table (row i is written back to row i).
                     Columns 2 to 4 are plain cells: in hours mode the code turns their minutes into hours. --%>
                <asp:GridView ID="gvEmployeeSummary" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvEmployeeSummary_RowDataBound">
                    <Columns>
                        <asp:BoundField DataField="EmployeeCode" HeaderText="Employee code" />
                        <asp:BoundField DataField="EmployeeName" HeaderText="Employee name" />
                        <asp:BoundField DataField="HolidayEntitlement" HeaderText="Entitlement" />
                        <asp:BoundField DataField="TotalAbsence" HeaderText="Absence taken" />
                        <asp:BoundField DataField="TotalRemaining" HeaderText="Remaining" />
                        <asp:TemplateField HeaderText="Days to book">
                            <ItemTemplate>
                                <asp:TextBox ID="txtCurrentBookingDays" runat="server" MaxLength="4" Width="40" Text='<%# Eval("CurrentBookingDays") %>' />
                                <%-- MaximumValue, ErrorMessage and ToolTip are set by the code (the days of the range). --%>
                                <asp:RangeValidator ID="rvCurrentBookingDays" runat="server" ControlToValidate="txtCurrentBookingDays"
                                    Type="Integer" MinimumValue="0" MaximumValue="366" ErrorMessage="Enter a number of booking days."
                                    Text="*" Display="Dynamic" ValidationGroup="vgStep4" />
                                <%-- The code books whole days only and sends the hours as "00:00". --%>
                                <asp:TextBox ID="txtCurrentBookingHours" runat="server" Visible="false" Text='<%# Eval("CurrentBookingHours") %>' />
                                <ajaxToolkit:MaskedEditExtender ID="meeCurrentBookingHours" runat="server" TargetControlID="txtCurrentBookingHours"
                                    Mask="99:99" MaskType="Time" UserTimeFormat="TwentyFourHour" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>No employees selected.</EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnPrevious4" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious4_Click" />
                <asp:Button ID="btnBooking" runat="server" Text="Book" ValidationGroup="vgStep4" OnClick="btnBooking_Click" />
                <asp:Button ID="btnUnBooking" runat="server" Text="Unbook" CausesValidation="false" OnClick="btnUnBooking_Click"
                    OnClientClick="return confirm('Remove the booked absence of the selected employees in this date range?');" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
    <script type="text/javascript">
        // An empty booking hours box gets the default hours of the chosen absence code (BookingHours,
        // set by ddlAbsenceCode_SelectedIndexChanged; "00:00" until a code is chosen).
        (function () {
            var box = document.getElementById('<%= txtBookingHours.ClientID %>');
            var hours = '<%= BookingHours == "00:00" ? "" : (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent ? clsCommon.ConvertTime24ToDecimalEquivalent(BookingHours) : BookingHours) %>';
            if (box && !box.disabled && box.value.replace(/[_:.\s]/g, '') == '' && hours != '') { box.value = hours; }
        })();
    </script>
</asp:Content>
