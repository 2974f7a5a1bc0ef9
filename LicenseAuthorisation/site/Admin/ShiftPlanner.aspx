<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_ShiftPlanner" Title="Schedule Planner" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<%@ Register Assembly="DayPilot" Namespace="DayPilot.Web.Ui" TagPrefix="DayPilot" %>
<%@ Register Assembly="DayPilot" Namespace="DayPilot.Web.Ui.Menu" TagPrefix="DayPilotMenu" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<%
    // The encoded "Data" values of the popups the rota opens, made here because the browser cannot
    // encode one: "c" by "<EmployeeId>_<yyyy-MM-dd>" for each day cell (one value serves ShiftWizard
    // (EID, ADT, IsMain), AbsenceWizard (EID, ADT) and CopyPasteAndApplyPatternPopUp applying a pattern
    // (NEID, FDT, IsAppliedPattern)), "s" by ShiftScheduleID for each shift (ShiftWizard editing it, and
    // adding an optional shift beside it), "n" the employees' names by EmployeeId. Made when the rota
    // was bound in this request; otherwise the copy posted back in hidPopupData is kept.
    string popupData = Request.Form["hidPopupData"] ?? "";
    if (dtShiftSchedules != null)
    {
        System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
        System.Collections.Generic.Dictionary<string, string> cells = new System.Collections.Generic.Dictionary<string, string>();
        System.Collections.Generic.Dictionary<string, string[]> shifts = new System.Collections.Generic.Dictionary<string, string[]>();
        System.Collections.Generic.Dictionary<string, string> names = new System.Collections.Generic.Dictionary<string, string>();
        foreach (DayPilot.Web.Ui.Resource resource in DayPilotScheduler1.Resources)
        {
            names[resource.Id] = resource.Columns.Count > 0 ? resource.Columns[0].InnerHTML : resource.Name;
            for (int day = 0; day < DayPilotScheduler1.Days; day++)
            {
                string date = DayPilotScheduler1.StartDate.Date.AddDays(day).ToString("yyyy-MM-dd", invariant);
                cells[resource.Id + "_" + date] = clsQueryString.QueryStringEncode("IsPopup=True&EID=" + resource.Id + "&ADT=" + date
                    + "&IsMain=True&NEID=" + resource.Id + "&FDT=" + date + "&IsAppliedPattern=True");
            }
        }
        foreach (System.Data.DataRow shift in dtShiftSchedules.Rows)
        {
            decimal shiftId = TAClientCommon.clsCheckDBNull.ToDecimal(shift["ShiftScheduleID"]);
            if (shiftId <= 0)
            {
                continue;
            }
            string common = "IsPopup=True&ID=" + shiftId.ToString(invariant) + "&EID=" + Convert.ToString(shift["EmployeeId"], invariant)
                + "&ADT=" + TAClientCommon.clsCheckDBNull.ToDateTime(shift["ScheduleDate"]).ToString("yyyy-MM-dd", invariant);
            shifts[Convert.ToString(shift["ShiftScheduleID"])] = new string[] {
                clsQueryString.QueryStringEncode(common + "&IsMain=" + TAClientCommon.clsCheckDBNull.ToBool(shift["IsMainShift"])),
                clsQueryString.QueryStringEncode(common + "&TYPE=Optional&IsMain=False") };
        }
        System.Collections.Generic.Dictionary<string, object> all = new System.Collections.Generic.Dictionary<string, object>();
        all["c"] = cells;
        all["s"] = shifts;
        all["n"] = names;
        System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
        serializer.MaxJsonLength = int.MaxValue;
        popupData = serializer.Serialize(all);
    }

    // A paste whose working rule sets daily targets (ValidateAndInsertEmployeeWorkingRule gave 0) posts
    // back hidPasteData = "<EmployeeId>|<paste day>|<copied first day>|<day after the copied last>|<copied
    // EmployeeId>" (days as yyyy-MM-dd); for employees of the rota, the popup that takes the targets opens.
    string pastePopupData = "";
    string[] paste = (Request.Form["hidPasteData"] ?? "").Split('|');
    if (paste.Length == 5)
    {
        DateTime parsedDate;
        bool valid = true;
        for (int i = 1; i <= 3; i++)
        {
            valid = valid && DateTime.TryParseExact(paste[i], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsedDate);
        }
        bool pasteEmployeeShown = false, copiedEmployeeShown = false;
        foreach (DayPilot.Web.Ui.Resource resource in DayPilotScheduler1.Resources)
        {
            pasteEmployeeShown = pasteEmployeeShown || resource.Id == paste[0];
            copiedEmployeeShown = copiedEmployeeShown || resource.Id == paste[4];
        }
        if (valid && pasteEmployeeShown && (copiedEmployeeShown || System.Text.RegularExpressions.Regex.IsMatch(paste[4], "^[0-9]+$")))
        {
            pastePopupData = clsQueryString.QueryStringEncode("IsAppliedPattern=False&NEID=" + paste[0] + "&FDT=" + paste[1]
                + "&CPD=" + paste[2] + "," + paste[3] + "," + paste[4]);
        }
    }
%>
    <script type="text/javascript">
        // ---- Filters ----

        // The date boxes are read-only: this asks for the date of the box just before the button.
        function PickDate(button) {
            var box = button.previousElementSibling;
            var value = prompt('Date (<%= System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern %>)', box.value);
            if (value != null) { box.value = value; }
            return false;
        }

        // Run by the code after every load (with false) and by the filter list (with true): shows the
        // company and department lists (option 1) or the employee search box (option 2), and empties
        // the filter not shown, so that it does not narrow the search unseen.
        function OnEmployeeFilterOptionChange(isChanged) {
            var byEmployee = document.getElementById('<%= ddlEmployeeFilterOption.ClientID %>').value == '2';
            var company = document.getElementById('<%= ddlCompany.ClientID %>');
            var department = document.getElementById('<%= ddlDepartment.ClientID %>');
            var employee = document.getElementById('<%= txtEmployee.ClientID %>');
            document.getElementById('spnFilterCompany').style.display = byEmployee ? 'none' : '';
            document.getElementById('spnFilterEmployee').style.display = byEmployee ? '' : 'none';
            if (byEmployee) {
                company.value = '';
                department.value = '';
            } else {
                employee.value = '';
            }
            if (isChanged) {
                (byEmployee ? employee : company).focus();
            }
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

        // ---- Popups (in the frame at the bottom of the page) ----

        function OpenPopup(url) {
            document.getElementById('ifrPopup').src = url;
            document.getElementById('divPopup').style.display = 'block';
            document.getElementById('divPopup').scrollIntoView();
            return false;
        }
        function ClosePopup() {
            document.getElementById('divPopup').style.display = 'none';
            document.getElementById('ifrPopup').src = 'about:blank';
            return false;
        }
        // Called by the popups when they are done (window.parent.Refresh()): close, and show the
        // rota again through the Go button.
        function Refresh() {
            ClosePopup();
            document.getElementById('<%= btnGo.ClientID %>').click();
        }
        // The employee's patterns (view button of a rota row; Data: StartDate, EndDate, EmployeeID, EmpName).
        function ShowEmployeePatternDataPopup(data) {
            return OpenPopup('EmployeePattern.aspx?Data=' + data);
        }
        // The patterns scheduled over the dates shown (Data: StartDate, EndDate).
        function ShowScheduledPatternDataPopup(data) {
            return OpenPopup('ScheduledPatternList.aspx?Data=' + data);
        }

        // The popup "Data" values made on the server (see the top of this page).
        function PopupData() {
            try {
                return JSON.parse(document.getElementById('hidPopupData').value || '{}');
            } catch (ex) {
                return {};
            }
        }
        // The day (yyyy-MM-dd) of a menu's date (yyyy-MM-ddTHH:mm:ss).
        function Day(value) {
            return String(value).substring(0, 10);
        }
        function OpenCellPopup(page, e) {
            var data = (PopupData().c || {})[e.resource + '_' + Day(e.start)];
            if (!data) {
                alert('Press Go to show the rota again, then choose the day.');
                return;
            }
            OpenPopup(page + '?Data=' + data);
        }
        // Day cell menu: a main shift, an absence, or a saved pattern from this day.
        function AddShift(e) { OpenCellPopup('ShiftWizard.aspx', e); }
        function BookAbsence(e) { OpenCellPopup('AbsenceWizard.aspx', e); }
        function ApplyPattern(e) { OpenCellPopup('CopyPasteAndApplyPatternPopUp.aspx', e); }
        // Shift menu: edit the shift (optional false), or add an optional shift on its day (true).
        function EditShift(e, optional) {
            var data = (PopupData().s || {})[e.value];
            if (!data) {
                alert('Press Go to show the rota again, then choose the shift.');
                return;
            }
            OpenPopup('ShiftWizard.aspx?Data=' + data[optional ? 1 : 0]);
        }

        // ---- Copy, paste and save as pattern ----
        // The days copied ({start, end: the day after the last, resource, name}) are kept for the
        // browser tab, so they can be pasted on another page of the rota.

        function GetCopied() {
            try {
                return JSON.parse(sessionStorage.getItem('ShiftPlannerCopied') || 'null');
            } catch (ex) {
                return null;
            }
        }
        function SetCopied(copied) {
            try {
                if (copied) { sessionStorage.setItem('ShiftPlannerCopied', JSON.stringify(copied)); } else { sessionStorage.removeItem('ShiftPlannerCopied'); }
            } catch (ex) { }
            ShowCopied();
        }
        function ShowCopied() {
            var copied = GetCopied(), div = document.getElementById('divCopied');
            if (!div) {
                return;
            }
            div.style.display = copied ? 'block' : 'none';
            if (copied) {
                var last = new Date(copied.end + 'T00:00:00Z');
                last.setUTCDate(last.getUTCDate() - 1);
                document.getElementById('spnCopied').innerHTML = '';
                document.getElementById('spnCopied').appendChild(document.createTextNode(
                    copied.name + ', ' + copied.start + ' to ' + last.toISOString().substring(0, 10)));
            }
        }
        function CopiedDetails(copied) {
            return copied.start + ',' + copied.end + ',' + copied.resource;
        }
        function CopyFrom(e) {
            SetCopied({ start: Day(e.start), end: Day(e.end), resource: e.resource, name: (PopupData().n || {})[e.resource] || e.resource });
        }
        function CopyTo(e) {
            var copied = GetCopied();
            if (!copied || copied.resource != e.resource) {
                alert('Choose "Copy from here" on a day of this employee first.');
                return;
            }
            if (Day(e.start) < copied.start) {
                copied.start = Day(e.start);
            } else {
                copied.end = Day(e.end);
            }
            SetCopied(copied);
        }
        function ClearCopied() {
            SetCopied(null);
            return false;
        }

        // Calls a [WebMethod] of this page (ValidateAndInsertEmployeeWorkingRule, SavePattern) with
        // JSON, and hands its result to done.
        function CallPageMethod(name, args, done) {
            var xhr = new XMLHttpRequest();
            xhr.open('POST', window.location.pathname + '/' + name, true);
            xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            xhr.onreadystatechange = function () {
                if (xhr.readyState != 4) {
                    return;
                }
                if (xhr.status != 200) {
                    alert('The request failed (' + xhr.status + ').');
                    return;
                }
                var result = JSON.parse(xhr.responseText);
                done(result !== null && typeof result == 'object' && 'd' in result ? result.d : result);
            };
            xhr.send(JSON.stringify(args));
        }

        // Day cell menu: pastes the copied days' shifts on this employee from this day.
        function PasteHere(e) {
            var copied = GetCopied();
            if (!copied) {
                alert('Copy some days first ("Copy from here", then "Copy to here", on one employee).');
                return;
            }
            CallPageMethod('ValidateAndInsertEmployeeWorkingRule',
                { CopiedPatternDetails: CopiedDetails(copied), newStart: Day(e.start), newResource: e.resource },
                function (status) {
                    switch (status) {
                        case 1:
                            Refresh();
                            break;
                        case 0:
                            // The working rule sets daily targets: they are entered in the popup,
                            // whose Data the server makes on this post.
                            document.getElementById('hidPasteData').value = e.resource + '|' + Day(e.start) + '|' + copied.start + '|' + copied.end + '|' + copied.resource;
                            document.forms[0].submit();
                            break;
                        case -2:
                            alert('You can not paste, because a shift schedule of the employee in the dates pasted is approved.');
                            break;
                        case -3:
                            alert('You can not paste shifts for dates before the current lock date.');
                            break;
                        case -4:
                            alert('The employee must work under a single working rule over the dates pasted.');
                            break;
                        default:
                            alert('The employee has no working rule, or more than one, over the dates pasted.');
                            break;
                    }
                });
        }

        // Saves the copied days as a named schedule pattern.
        function SaveCopiedPattern() {
            var copied = GetCopied();
            if (!copied) {
                return false;
            }
            var name = prompt('Pattern name', '');
            if (name == null) {
                return false;
            }
            if (name.replace(/\s/g, '') == '') {
                alert('Enter a pattern name.');
                return false;
            }
            CallPageMethod('SavePattern', { CopiedPatternDetails: CopiedDetails(copied), PatternName: name }, function (patternId) {
                if (patternId > 0) {
                    alert('The pattern has been saved.');
                } else if (patternId == 0) {
                    alert('Enter a pattern name.');
                } else {
                    alert('The pattern could not be saved; a pattern of that name may already exist.');
                }
            });
            return false;
        }

        // ---- Publish ----

        // Run by the code when some employees have no e-mail address: on confirmation, the rota is
        // sent to the others (btnPublishRota_Click).
        function ConfirmEmailSend(names) {
            if (confirm('These employees have no e-mail address, so the rota will not be sent to them:\n\n' + names + '\n\nSend the rota to the other employees?')) {
                document.getElementById('<%= btnPublishRota.ClientID %>').click();
            }
        }
    </script>
    <h2>Schedule planner</h2>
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
        <asp:Label ID="lblEmployeeFilterOption" runat="server" AssociatedControlID="ddlEmployeeFilterOption" Text="Filter by" />
        <asp:DropDownList ID="ddlEmployeeFilterOption" runat="server" onchange="OnEmployeeFilterOptionChange(true);">
            <asp:ListItem Value="1" Text="Company and department" />
            <asp:ListItem Value="2" Text="Employee" />
        </asp:DropDownList>
        <span id="spnFilterCompany">
            <asp:Label ID="lblCompany" runat="server" AssociatedControlID="ddlCompany" Text="Company" />
            <asp:DropDownList ID="ddlCompany" runat="server" />
            <asp:Label ID="lblDepartment" runat="server" AssociatedControlID="ddlDepartment" Text="Department" />
            <asp:DropDownList ID="ddlDepartment" runat="server" />
        </span>
        <span id="spnFilterEmployee" style="display: none">
            <asp:Label ID="lblEmployee" runat="server" AssociatedControlID="txtEmployee" Text="Employee (name, code or clocking number)" />
            <asp:TextBox ID="txtEmployee" runat="server" MaxLength="100" />
        </span>
        <asp:Label ID="lblStatus" runat="server" AssociatedControlID="ddlStatus" Text="Status" />
        <%-- The value is the employee status the rota query filters on. --%>
        <asp:DropDownList ID="ddlStatus" runat="server">
            <asp:ListItem Value="" Text="All" />
            <asp:ListItem Value="C" Text="Current" Selected="True" />
            <asp:ListItem Value="T" Text="Terminated" />
        </asp:DropDownList>
        <asp:Label ID="lblOrderBy" runat="server" AssociatedControlID="ddlOrderBy" Text="Order by" />
        <%-- The value is the rota query's sort expression. --%>
        <asp:DropDownList ID="ddlOrderBy" runat="server">
            <asp:ListItem Value="EmployeeName" Text="Name" />
            <asp:ListItem Value="ClockingNumber" Text="Number" />
            <asp:ListItem Value="EmployeeCode" Text="Employee code" />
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
        <asp:Button ID="btnGo" runat="server" Text="Go" ValidationGroup="vgPlanner" OnClick="btnGo_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
    </div>
    <div id="divShiftPlanner" runat="server">
        <p>
            <asp:ImageButton ID="imgBtnExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export as image"
                ToolTip="Export as image" CausesValidation="false" OnClick="imgBtnExport_Click" />
            <asp:ImageButton ID="imgBtnExcelExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel"
                ToolTip="Export to Excel" CausesValidation="false" OnClick="imgBtnExcelExport_Click" />
            <asp:ImageButton ID="imgPublishRota" runat="server" ImageUrl="~/images/blank.png" AlternateText="Publish rota"
                ToolTip="Publish the rota: e-mail each employee their shifts" CausesValidation="false" OnClick="imgPublishRota_Click" />
            <%-- Clicked by ConfirmEmailSend once the user agrees to send without the employees lacking an address. --%>
            <span style="display: none"><asp:Button ID="btnPublishRota" runat="server" Text="Publish" CausesValidation="false" OnClick="btnPublishRota_Click" /></span>
            <%-- The code sets its onclick (ShowScheduledPatternDataPopup) when Go is pressed. --%>
            <asp:HyperLink ID="imgViewScheduledPatterns" runat="server" NavigateUrl="#" Text="Scheduled patterns" ToolTip="Click to view the patterns scheduled over these dates." />
        </p>
        <div id="divCopied" style="display: none">
            Copied: <span id="spnCopied"></span>
            <input type="button" value="Save as pattern" onclick="return SaveCopiedPattern();" />
            <input type="button" value="Clear" onclick="return ClearCopied();" />
        </div>
        <%-- One row per employee (table 0: ClockingNumber, EmployeeName, and the view button), one column
             per day; events are table 2's rows, one a shift (two for a split shift, ShiftNumber 1 and 2).
             Each day cell offers cmSelection; shifts offer cmSpecial, other events cmCommon. --%>
        <DayPilot:DayPilotScheduler ID="DayPilotScheduler1" runat="server"
            DataStartField="ScheduleDate" DataEndField="ScheduleEndDate" DataValueField="ShiftScheduleID" DataResourceField="EmployeeId"
            DataTagFields="ShiftScheduleID,IsSplitShift,ShiftNumber,StartTime,EndTime,StartTime2,EndTime2,DisplayColor,IsMainShift,IsApplied,RoleName,Role2Name"
            ContextMenuID="cmCommon" ContextMenuSelectionID="cmSelection" BubbleID="DayPilotBubble1"
            RowHeaderColumnWidths="50,150,25" CellWidth="90"
            OnBeforeEventRender="DayPilotScheduler1_BeforeEventRender" OnBeforeResHeaderRender="DayPilotScheduler1_BeforeResHeaderRender"
            OnEventMenuClick="DayPilotScheduler1_EventMenuClick" />
        <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
    </div>
    <DayPilot:DayPilotMenu ID="cmSelection" runat="server" ClientObjectName="cmSelection">
        <DayPilotMenu:MenuItem Text="Add shift" Action="JavaScript" JavaScript="AddShift(e)" />
        <DayPilotMenu:MenuItem Text="Book absence" Action="JavaScript" JavaScript="BookAbsence(e)" />
        <DayPilotMenu:MenuItem Text="Apply pattern" Action="JavaScript" JavaScript="ApplyPattern(e)" />
        <DayPilotMenu:MenuItem Text="Copy from here" Action="JavaScript" JavaScript="CopyFrom(e)" />
        <DayPilotMenu:MenuItem Text="Copy to here" Action="JavaScript" JavaScript="CopyTo(e)" />
        <DayPilotMenu:MenuItem Text="Paste here" Action="JavaScript" JavaScript="PasteHere(e)" />
    </DayPilot:DayPilotMenu>
    <DayPilot:DayPilotMenu ID="cmSpecial" runat="server" ClientObjectName="cmSpecial">
        <DayPilotMenu:MenuItem Text="Edit" Action="JavaScript" JavaScript="EditShift(e, false)" />
        <DayPilotMenu:MenuItem Text="Add optional shift" Action="JavaScript" JavaScript="EditShift(e, true)" />
        <DayPilotMenu:MenuItem Text="Delete" Action="PostBack" Command="Delete" />
    </DayPilot:DayPilotMenu>
    <DayPilot:DayPilotMenu ID="cmCommon" runat="server" ClientObjectName="cmCommon">
        <DayPilotMenu:MenuItem Text="Add shift" Action="JavaScript" JavaScript="AddShift(e)" />
        <DayPilotMenu:MenuItem Text="Book absence" Action="JavaScript" JavaScript="BookAbsence(e)" />
    </DayPilot:DayPilotMenu>
    <DayPilot:DayPilotBubble ID="DayPilotBubble1" runat="server" OnRenderEventBubble="DayPilotBubble1_RenderEventBubble" />
    <input type="hidden" id="hidPopupData" name="hidPopupData" value="<%= HttpUtility.HtmlAttributeEncode(popupData) %>" />
    <input type="hidden" id="hidPasteData" name="hidPasteData" value="" />
    <div id="divPopup" style="display: none">
        <iframe id="ifrPopup" src="about:blank" width="950" height="550" frameborder="0"></iframe>
        <br />
        <a href="#" onclick="return ClosePopup();">Close</a>
    </div>
    <script type="text/javascript">
        ShowCopied();
<% if (pastePopupData != "") { %>
        OpenPopup('CopyPasteAndApplyPatternPopUp.aspx?Data=<%= pastePopupData %>');
<% } %>
    </script>
</asp:Content>
