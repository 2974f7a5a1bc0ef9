<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_ShiftWizard" Title="InfoTime :: Shift Wizard" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Assigns a shift (times, split shift, roles, breaks, hour targets) to one or several employees on one day,
         in four steps. Data (encoded by clsQueryString.QueryStringEncode, every value optional):
         "EID=<EmployeeId>&ADT=<date>" presets the employee and day (add mode, from the rota),
         "ID=<ShiftScheduleID>" opens that shift for editing (EID and ADT are still read for the checks and the save),
         "IsMain=true|false" main or optional shift (default display colour, saved as IsMainShift),
         "TYPE=<text>": when set, edit mode loads only the employee and rule, not the times and targets,
         "IsPopup=true" makes the code switch to ~/MasterPage/PopupMaster.master in Page_PreInit; both masters
         have ContentPlaceHolder1, so this one content serves both. In a popup, saving, removing or cancelling
         calls window.parent.Refresh() (the rota, Admin/ShiftPlanner.aspx, defines it when it shows this page in
         a frame; Refresh() below serves when the page is a window of its own). --%>
    <script type="text/javascript">
        // The code's start-up scripts put the cursor on the step just shown.
        function SetControlFocus(id) {
            var element = document.getElementById(id);
            if (element && element.focus && !element.disabled) { try { element.focus(); } catch (e) { } }
        }

        // Called after a save, removal or cancel in a popup that is not in a frame.
        function Refresh() {
            if (window.parent && window.parent !== window && typeof window.parent.Refresh == 'function') {
                window.parent.Refresh();
            } else if (window.opener && !window.opener.closed) {
                window.opener.location.reload();
                window.close();
            } else {
                window.location.href = '<%= ResolveUrl("~/Admin/ShiftWizard.aspx") %>';
            }
        }

        // Shift 2 (times and, when roster to role is on, its role) is shown only while "Split shift" is ticked.
        // The code calls this after the steps that show step 2.
        function SplitShift() {
            var chk = document.getElementById('<%= chkSplitShift.ClientID %>');
            var hdn = document.getElementById('<%= hdnIsEnableRosterToRoll.ClientID %>');
            var split = chk != null && chk.checked;
            var roles = hdn != null && hdn.value == 'true';
            var ids = ['<%= lblStartTime2.ClientID %>', '<%= txtShift2StartTime.ClientID %>',
                       '<%= lblEndTime2.ClientID %>', '<%= txtShift2EndTime.ClientID %>'];
            for (var i = 0; i < ids.length; i++) {
                var el = document.getElementById(ids[i]);
                if (el) { el.style.display = split ? 'inline' : 'none'; }
            }
            var roleIds = ['<%= lblRole2.ClientID %>', '<%= ddlShift2Role.ClientID %>'];
            for (var j = 0; j < roleIds.length; j++) {
                var role = document.getElementById(roleIds[j]);
                if (role) { role.style.display = split && roles ? 'inline' : 'none'; }
            }
            var rows = document.getElementById('tbShift2');
            if (rows) { rows.style.display = split ? '' : 'none'; }
        }

        // Shows the typed colour (hex, with or without "#") in the sample box.
        function ShowColourSample() {
            var txt = document.getElementById('<%= txtDisplauColourPicker.ClientID %>');
            var sample = document.getElementById('<%= divDisplayColor.ClientID %>');
            var value = txt ? txt.value.replace(/#/g, '') : '';
            if (sample) { sample.style.backgroundColor = /^[0-9a-fA-F]{6}$/.test(value) ? '#' + value : 'transparent'; }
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
    </script>
    <h2>Shift wizard</h2>
    <%-- The code enables and selects the steps by index (SetView(n) = Tabs[n - 1]): keep this order. --%>
    <ajaxToolkit:TabContainer ID="tcShiftWizard" runat="server">
        <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText="1. Employees">
            <ContentTemplate>
                <p><asp:Label ID="lblMessageStep2" runat="server" CssClass="error" /></p>
                <table>
                    <tr><td>Shift date</td><td><asp:Label ID="lblShiftDate" runat="server" /></td></tr>
                    <tr><td>Working rule</td><td><asp:Label ID="lblWorkingRuleName" runat="server" /></td></tr>
                </table>
                <%-- One search option at a time (EnableDisable clears the others). Only employees on the same
                     working rule on the shift date are listed. --%>
                <asp:Panel ID="pnlFilter" runat="server" CssClass="search" DefaultButton="btnSearch">
                    <asp:RadioButton ID="rdoEmployeeCode" runat="server" GroupName="SearchBy" Text="Employee code" Checked="true"
                        AutoPostBack="true" OnCheckedChanged="rdoEmployeeCode_OnCheckedChanged" />
                    <asp:TextBox ID="txtEmployeeCode" runat="server" MaxLength="50" />
                    <br />
                    <asp:RadioButton ID="rdoCompany" runat="server" GroupName="SearchBy" Text="Company"
                        AutoPostBack="true" OnCheckedChanged="rdoCompany_OnCheckedChanged" />
                    <%-- Filled by the code: "Select Company", then CompanyName / CompanyID. --%>
                    <asp:DropDownList ID="ddlCompanySearch" runat="server" />
                    <br />
                    <asp:RadioButton ID="rdoDepartment" runat="server" GroupName="SearchBy" Text="Department"
                        AutoPostBack="true" OnCheckedChanged="rdoDepartment_OnCheckedChanged" />
                    <%-- Filled by the code: "Select Department" (empty value), then DepartmentName / DepartmentId. --%>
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
                <asp:Button ID="btnNext2" runat="server" Text="Next" CausesValidation="false" OnClick="btnNext2_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="TabPanel2" runat="server" HeaderText="2. Shift">
            <ContentTemplate>
                <p>
                    <asp:Label ID="lblMessageStep3" runat="server" CssClass="error" />
                    <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
                </p>
                <asp:ValidationSummary ID="vsStep2" runat="server" CssClass="error" ValidationGroup="vgStep2" />
                <%-- "true" when roster to role is on (set by the code on every request); SplitShift() reads it. --%>
                <asp:HiddenField ID="hdnIsEnableRosterToRoll" runat="server" Value="false" />
                <table>
                    <tr>
                        <td colspan="2">
                            <asp:CheckBox ID="chkIgnoreBreakRule" runat="server" Text="Ignore break rule" />
                            <%-- Both shown by the code only when split schedule shifts are enabled. --%>
                            <asp:Label ID="lblSplitShift" runat="server" AssociatedControlID="chkSplitShift" Text="Split shift" style="display: none" />
                            <asp:CheckBox ID="chkSplitShift" runat="server" style="display: none" onclick="SplitShift();" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblStartTime" runat="server" AssociatedControlID="txtStartTime" Text="Start time" /></td>
                        <td>
                            <asp:TextBox ID="txtStartTime" runat="server" MaxLength="5" Width="60" />
                            <ajaxToolkit:MaskedEditExtender ID="meeStartTime" runat="server" TargetControlID="txtStartTime" />
                            <asp:RequiredFieldValidator ID="rfvStartTime" runat="server" ControlToValidate="txtStartTime"
                                ErrorMessage="Enter the start time." Text="*" Display="Dynamic" ValidationGroup="vgStep2" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblEndTime" runat="server" AssociatedControlID="txtEndTime" Text="End time" /></td>
                        <td>
                            <asp:TextBox ID="txtEndTime" runat="server" MaxLength="5" Width="60" />
                            <ajaxToolkit:MaskedEditExtender ID="meeEndTime" runat="server" TargetControlID="txtEndTime" />
                            <asp:RequiredFieldValidator ID="rfvEndTime" runat="server" ControlToValidate="txtEndTime"
                                ErrorMessage="Enter the end time." Text="*" Display="Dynamic" ValidationGroup="vgStep2" />
                        </td>
                    </tr>
                    <tr>
                        <%-- Role lists: "Select Role" (empty value), then RoleName / RoleId; shown by the code when
                             roster to role is on. --%>
                        <td><asp:Label ID="lblRole1" runat="server" AssociatedControlID="ddlRole" Text="Role" style="display: none" /></td>
                        <td><asp:DropDownList ID="ddlRole" runat="server" style="display: none" /></td>
                    </tr>
                    <tbody id="tbShift2" style="display: none">
                        <tr>
                            <td><asp:Label ID="lblStartTime2" runat="server" AssociatedControlID="txtShift2StartTime" Text="Shift 2 start time" style="display: none" /></td>
                            <td>
                                <asp:TextBox ID="txtShift2StartTime" runat="server" MaxLength="5" Width="60" style="display: none" />
                                <ajaxToolkit:MaskedEditExtender ID="meeShift2StartTime" runat="server" TargetControlID="txtShift2StartTime" />
                            </td>
                        </tr>
                        <tr>
                            <td><asp:Label ID="lblEndTime2" runat="server" AssociatedControlID="txtShift2EndTime" Text="Shift 2 end time" style="display: none" /></td>
                            <td>
                                <asp:TextBox ID="txtShift2EndTime" runat="server" MaxLength="5" Width="60" style="display: none" />
                                <ajaxToolkit:MaskedEditExtender ID="meeShift2EndTime" runat="server" TargetControlID="txtShift2EndTime" />
                            </td>
                        </tr>
                        <tr>
                            <td><asp:Label ID="lblRole2" runat="server" AssociatedControlID="ddlShift2Role" Text="Shift 2 role" style="display: none" /></td>
                            <td><asp:DropDownList ID="ddlShift2Role" runat="server" style="display: none" /></td>
                        </tr>
                    </tbody>
                    <tr>
                        <td><asp:Label ID="lblDisplayColour" runat="server" AssociatedControlID="txtDisplauColourPicker" Text="Display colour (hex, e.g. ff0000)" /></td>
                        <td>
                            <asp:TextBox ID="txtDisplauColourPicker" runat="server" MaxLength="7" Width="70" onkeyup="ShowColourSample();" onchange="ShowColourSample();" />
                            <div id="divDisplayColor" runat="server" style="display: inline-block; width: 30px; height: 14px; border: 1px solid #999">&nbsp;</div>
                            <ajaxToolkit:ColorPickerExtender ID="cpDisplayColourPicker" runat="server" TargetControlID="txtDisplauColourPicker" />
                        </td>
                    </tr>
                </table>
                <%-- Shown by the code when the working rule's break is scheduled (IsScheduled). --%>
                <asp:Panel ID="pnlBreakSchedule" runat="server" Visible="false">
                    <asp:Label ID="lblNoOfBreaks" runat="server" AssociatedControlID="drpNoOfBreaks" Text="Number of breaks" />
                    <%-- Filled by the code with 0 to 12 when step 2 is first shown. --%>
                    <asp:DropDownList ID="drpNoOfBreaks" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpNoOfBreaks_SelectedIndexChanged" />
                    <div id="divBreak" runat="server" style="overflow: auto">
                        <%-- One row per break, in the order of the break table (row i is written back to row i). --%>
                        <asp:GridView ID="gvBreaks" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvBreaks_RowDataBound">
                            <Columns>
                                <asp:TemplateField HeaderText="Break start (hh:mm)">
                                    <ItemTemplate>
                                        <asp:TextBox ID="txtBreakStartTime" runat="server" MaxLength="5" Width="60" />
                                    </ItemTemplate>
                                </asp:TemplateField>
                                <asp:TemplateField HeaderText="Break end (hh:mm)">
                                    <ItemTemplate>
                                        <asp:TextBox ID="txtBreakEndTime" runat="server" MaxLength="5" Width="60" />
                                    </ItemTemplate>
                                </asp:TemplateField>
                                <asp:TemplateField HeaderText="Paid">
                                    <ItemTemplate>
                                        <asp:CheckBox ID="chkIsPaidBreak" runat="server" />
                                    </ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </div>
                </asp:Panel>
                <asp:Button ID="btnPrevious3" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious3_Click" />
                <asp:Button ID="btnNext3" runat="server" Text="Next" ValidationGroup="vgStep2" OnClick="btnNext3_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="TabPanel3" runat="server" HeaderText="3. Targets">
            <ContentTemplate>
                <table>
                    <tr>
                        <%-- Text set by the code from the working rule's overtime option. --%>
                        <td id="tdMessage" runat="server"></td>
                    </tr>
                </table>
                <h3><asp:Label ID="lblGridHeader" runat="server" Text="Overtime Targets" /></h3>
                <p><asp:Label ID="lblOvertimeErrorMessage" runat="server" CssClass="error" /></p>
                <asp:ValidationSummary ID="vsTarget" runat="server" CssClass="error" ValidationGroup="vgTarget" />
                <asp:GridView ID="gvTargetHourCategory" runat="server" AutoGenerateColumns="false"
                    OnRowDataBound="gvTargetHourCategory_RowDataBound"
                    OnRowEditing="gvTargetHourCategory_RowEditing" OnRowCancelingEdit="gvTargetHourCategory_RowCancelingEdit"
                    OnRowUpdating="gvTargetHourCategory_RowUpdating" OnRowDeleting="gvTargetHourCategory_RowDeleting">
                    <Columns>
                        <asp:TemplateField HeaderText="Target hours">
                            <ItemTemplate>
                                <%# clsCommon.DisplayHoursBasedOnSystemSettings(Eval("TargetHours"), false, false) %>
                            </ItemTemplate>
                            <EditItemTemplate>
                                <%-- Text and mask set by the code (gvTargetHourCategory_RowDataBound). --%>
                                <asp:TextBox ID="txtTargetHours" runat="server" MaxLength="6" Width="60" />
                                <ajaxToolkit:MaskedEditExtender ID="meeTargetHours" runat="server" TargetControlID="txtTargetHours" />
                                <asp:RequiredFieldValidator ID="rfvTargetHours" runat="server" ControlToValidate="txtTargetHours"
                                    ErrorMessage="Enter the target hours." Text="*" Display="Dynamic" ValidationGroup="vgTarget" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Category">
                            <ItemTemplate>
                                <%# Eval("TimeCategoryCode") %>
                            </ItemTemplate>
                            <EditItemTemplate>
                                <%-- Filled by the code: "Select Category" (empty value), then CategoryName / TimeCategoryID. --%>
                                <asp:DropDownList ID="drpTimeCategory" runat="server" />
                                <asp:RequiredFieldValidator ID="rfvTimeCategory" runat="server" ControlToValidate="drpTimeCategory" InitialValue=""
                                    ErrorMessage="Select the category." Text="*" Display="Dynamic" ValidationGroup="vgTarget" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Edit">
                            <ItemTemplate>
                                <asp:Button ID="btnEdit" runat="server" Text="Edit" CommandName="Edit" CausesValidation="false" />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:Button ID="btnUpdate" runat="server" Text="Save" CommandName="Update" ValidationGroup="vgTarget" />
                                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CommandName="Cancel" CausesValidation="false" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Delete">
                            <ItemTemplate>
                                <asp:Button ID="btnDelete" runat="server" Text="Delete" CommandName="Delete" CausesValidation="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>No targets.</EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnAddNewTarget" runat="server" Text="Add target" CausesValidation="false" OnClick="btnAddNewTarget_Click" />
                <br />
                <asp:Button ID="btnPrevious4" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious4_Click" />
                <asp:Button ID="btnNext4" runat="server" Text="Next" CausesValidation="false" OnClick="btnNext4_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="TabPanel4" runat="server" HeaderText="4. Summary">
            <ContentTemplate>
                <p><asp:Label ID="lblMessageStep4" runat="server" CssClass="error" /></p>
                <p><asp:Label ID="lblNoOfEmployeeSelected" runat="server" /></p>
                <table>
                    <tr><td>Shift date:</td><td><asp:Label ID="lblShiftDateSummary" runat="server" /></td></tr>
                    <tr><td>Working rule:</td><td><asp:Label ID="lblWorkingRuleSummary" runat="server" /></td></tr>
                    <tr>
                        <td><asp:Label ID="lblShiftTimes" runat="server" Text="Shift Times:" /></td>
                        <td><asp:Label ID="lblShiftStartTimeSummary" runat="server" /> to <asp:Label ID="lblShiftEndTimeSummary" runat="server" /></td>
                    </tr>
                    <tr>
                        <%-- Filled by the code for a split shift only ("Shift2:", "<start> to ", "<end>"). --%>
                        <td><asp:Label ID="lblShift2" runat="server" /></td>
                        <td><asp:Label ID="lblShift2StartTimeSummary" runat="server" /><asp:Label ID="lblShift2EndTimeSummary" runat="server" /></td>
                    </tr>
                    <tr>
                        <%-- Shown by the code when roster to role is on. --%>
                        <td><asp:Label ID="lblRoles" runat="server" Text="Roles:" style="display: none" /></td>
                        <td><asp:Label ID="lblShift1RoleValue" runat="server" style="display: none" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblShift2Role" runat="server" style="display: none" /></td>
                        <td><asp:Label ID="lblShift2RoleValue" runat="server" style="display: none" /></td>
                    </tr>
                    <tr id="trOvertimeTargets" runat="server" Visible="false">
                        <td>Targets:</td>
                        <td>
                            <asp:GridView ID="gvOvertimeTargetsSummary" runat="server" AutoGenerateColumns="false">
                                <Columns>
                                    <asp:TemplateField HeaderText="Target hours">
                                        <ItemTemplate><%# clsCommon.DisplayHoursBasedOnSystemSettings(Eval("TargetHours"), false, false) %></ItemTemplate>
                                    </asp:TemplateField>
                                    <asp:BoundField DataField="TimeCategoryCode" HeaderText="Category" />
                                </Columns>
                                <EmptyDataTemplate>No targets.</EmptyDataTemplate>
                            </asp:GridView>
                        </td>
                    </tr>
                    <tr id="trNoOfBreaks" runat="server" Visible="false">
                        <td>Breaks:</td>
                        <td>
                            <asp:GridView ID="gvNoOfBreaks" runat="server" AutoGenerateColumns="false">
                                <Columns>
                                    <asp:TemplateField HeaderText="Break start">
                                        <ItemTemplate><%# Eval("BreakStartTime", "{0:HH:mm}") %></ItemTemplate>
                                    </asp:TemplateField>
                                    <asp:TemplateField HeaderText="Break end">
                                        <ItemTemplate><%# Eval("BreakEndTime", "{0:HH:mm}") %></ItemTemplate>
                                    </asp:TemplateField>
                                    <asp:TemplateField HeaderText="Paid">
                                        <ItemTemplate><%# Eval("IsPaidBreak") is bool && (bool)Eval("IsPaidBreak") ? "Yes" : "No" %></ItemTemplate>
                                    </asp:TemplateField>
                                </Columns>
                                <EmptyDataTemplate>No breaks.</EmptyDataTemplate>
                            </asp:GridView>
                        </td>
                    </tr>
                </table>
                <%-- The selected-employee table holds the cells of gvEmployeeList, which are HTML-encoded already. --%>
                <asp:GridView ID="gvEmployeeSummary" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="EmployeeCode" HeaderText="Employee code" HtmlEncode="false" />
                        <asp:BoundField DataField="EmployeeName" HeaderText="Employee name" HtmlEncode="false" />
                    </Columns>
                    <EmptyDataTemplate>No employees selected.</EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnPrevious5" runat="server" Text="Previous" CausesValidation="false" OnClick="btnPrevious5_Click" />
                <%-- Save and Remove check Page.IsValid, so they cause validation (a group without validators). --%>
                <asp:Button ID="btnSaveShift" runat="server" Text="Save shift" ValidationGroup="vgSummary" OnClick="btnSaveShift_Click" />
                <asp:Button ID="btnRemoveShift" runat="server" Text="Remove shift" ValidationGroup="vgSummary" OnClick="btnRemoveShift_Click"
                    OnClientClick="return confirm('Remove this shift?');" />
                <asp:Button ID="btnCancelShift" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancelShift_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
    <script type="text/javascript">
        SplitShift();
        ShowColourSample();
    </script>
</asp:Content>
