<%@ Control Language="C#" Inherits="UserControl_ucEmployee" %>
<script type="text/javascript">
    // The overtime targets of a pattern being applied: the edit row's ibEditAdd calls this with the
    // encoded query string; ApplyPatternTabForEmployeePopUp.aspx opens in the frame below.
    function OpenOvertimeTargetPopup(data) {
        document.getElementById('ifrOvertimeTarget').src =
            '<%= ResolveUrl("~/Admin/ApplyPatternTabForEmployeePopUp.aspx") %>?Data=' + data;
        document.getElementById('divOvertimeTarget').style.display = 'block';
        return false;
    }

    // Called by the popup (window.parent.Refresh()) when it is done: close it and post back
    // through lnkRefreshData so that the page shows the targets entered.
    function Refresh() {
        document.getElementById('divOvertimeTarget').style.display = 'none';
        document.getElementById('ifrOvertimeTarget').src = 'about:blank';
        __doPostBack('<%= lnkRefreshData.UniqueID %>', '');
    }
</script>
<div class="employee">
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
    </p>
    <asp:ValidationSummary ID="vsEmployee" runat="server" CssClass="error" ValidationGroup="Employee" />
    <asp:HiddenField ID="hdnIsLeaveChanged" runat="server" Value="0" />
    <asp:HiddenField ID="hdnIsWorkingRuleChanged" runat="server" Value="0" />
    <asp:HiddenField ID="hdnIsAppliedpatternChanged" runat="server" Value="0" />
    <ajaxToolkit:TabContainer ID="tcEmployee" runat="server">
        <ajaxToolkit:TabPanel ID="tpEmployeeDetails" runat="server" HeaderText="Employee details">
            <ContentTemplate>
                <table>
                    <tr>
                        <td>Employee code</td>
                        <td>
                            <asp:TextBox ID="txtEmployeeCode" runat="server" MaxLength="50" />
                            <asp:RequiredFieldValidator ID="rfvEmployeeCode" runat="server" ControlToValidate="txtEmployeeCode"
                                ErrorMessage="Enter the employee code." Text="*" Display="Dynamic" ValidationGroup="Employee" />
                        </td>
                    </tr>
                    <tr>
                        <td>Title</td>
                        <td>
                            <asp:DropDownList ID="ddlTitle" runat="server">
                                <asp:ListItem Text="Select Title" Value="" />
                                <asp:ListItem Text="Mr" Value="Mr" />
                                <asp:ListItem Text="Mrs" Value="Mrs" />
                                <asp:ListItem Text="Miss" Value="Miss" />
                                <asp:ListItem Text="Ms" Value="Ms" />
                                <asp:ListItem Text="Dr" Value="Dr" />
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td>First name</td>
                        <td>
                            <asp:TextBox ID="txtFirstName" runat="server" MaxLength="100" />
                            <asp:RequiredFieldValidator ID="rfvFirstName" runat="server" ControlToValidate="txtFirstName"
                                ErrorMessage="Enter the first name." Text="*" Display="Dynamic" ValidationGroup="Employee" />
                        </td>
                    </tr>
                    <tr>
                        <td>Middle initial</td>
                        <td><asp:TextBox ID="txtMiddleInitial" runat="server" MaxLength="10" /></td>
                    </tr>
                    <tr>
                        <td>Last name</td>
                        <td>
                            <asp:TextBox ID="txtLastName" runat="server" MaxLength="100" />
                            <asp:RequiredFieldValidator ID="rfvLastName" runat="server" ControlToValidate="txtLastName"
                                ErrorMessage="Enter the last name." Text="*" Display="Dynamic" ValidationGroup="Employee" />
                        </td>
                    </tr>
                    <tr>
                        <td>Clocking number</td>
                        <td><asp:TextBox ID="txtClockingNumber" runat="server" MaxLength="50" /></td>
                    </tr>
                    <tr>
                        <td>Company</td>
                        <td>
                            <%-- Filled by the code (value "" is "Select Company"). --%>
                            <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true"
                                OnSelectedIndexChanged="ddlCompany_SelectedIndexChanged" />
                        </td>
                    </tr>
                    <tr>
                        <td>Branch</td>
                        <td><asp:DropDownList ID="ddlBranch" runat="server" /></td>
                    </tr>
                    <tr>
                        <td>Department</td>
                        <td>
                            <asp:DropDownList ID="ddlDepartment" runat="server" AutoPostBack="true"
                                OnSelectedIndexChanged="ddlDepartment_SelectedIndexChanged" />
                        </td>
                    </tr>
                    <tr>
                        <td>Designation</td>
                        <td><asp:DropDownList ID="ddlDesignation" runat="server" /></td>
                    </tr>
                    <tr>
                        <td>Grade</td>
                        <td><asp:DropDownList ID="ddlGrade" runat="server" /></td>
                    </tr>
                    <tr>
                        <td>Birth date</td>
                        <td>
                            <asp:TextBox ID="txtBirthDate" runat="server" MaxLength="10" />
                            <ajaxToolkit:CalendarExtender ID="ceBirthDate" runat="server" TargetControlID="txtBirthDate" />
                            <%-- ValueToCompare (today) is set by the code. --%>
                            <asp:CompareValidator ID="cvBirthDate" runat="server" ControlToValidate="txtBirthDate"
                                Operator="LessThan" Type="Date" ErrorMessage="Birth date must be before today's date."
                                Text="*" Display="Dynamic" ValidationGroup="Employee" />
                        </td>
                    </tr>
                    <tr>
                        <td>Start date</td>
                        <td>
                            <asp:TextBox ID="txtStartDate" runat="server" MaxLength="10" />
                            <ajaxToolkit:CalendarExtender ID="ceStartDate" runat="server" TargetControlID="txtStartDate" />
                        </td>
                    </tr>
                    <tr>
                        <td>Gender</td>
                        <td>
                            <asp:DropDownList ID="ddlGender" runat="server">
                                <asp:ListItem Text="Select Gender" Value="" />
                                <asp:ListItem Text="Male" Value="Male" />
                                <asp:ListItem Text="Female" Value="Female" />
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td>Marital status</td>
                        <td>
                            <%-- Values are clsEnum.MaritalStatus. --%>
                            <asp:DropDownList ID="ddlMaritalStatus" runat="server">
                                <asp:ListItem Text="Select Marital Status" Value="" />
                                <asp:ListItem Text="Married" Value="1" />
                                <asp:ListItem Text="Single" Value="2" />
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td>Children</td>
                        <td>
                            <asp:TextBox ID="txtChildren" runat="server" MaxLength="2" />
                            <asp:CompareValidator ID="cvChildren" runat="server" ControlToValidate="txtChildren"
                                Operator="DataTypeCheck" Type="Integer" ErrorMessage="Enter the number of children as a whole number."
                                Text="*" Display="Dynamic" ValidationGroup="Employee" />
                        </td>
                    </tr>
                    <tr>
                        <td>Religion</td>
                        <td><asp:TextBox ID="txtReligion" runat="server" MaxLength="100" /></td>
                    </tr>
                    <tr>
                        <td>Nationality</td>
                        <td><asp:TextBox ID="txtNationality" runat="server" MaxLength="100" /></td>
                    </tr>
                    <tr>
                        <td>Payroll number</td>
                        <td><asp:TextBox ID="txtPayrollNumber" runat="server" MaxLength="50" /></td>
                    </tr>
                    <tr>
                        <td>Employment type</td>
                        <td>
                            <asp:DropDownList ID="ddlEmploymentType" runat="server">
                                <asp:ListItem Text="Select Employment Type" Value="" />
                                <asp:ListItem Text="Full Time" Value="Full Time" />
                                <asp:ListItem Text="Part Time" Value="Part Time" />
                                <asp:ListItem Text="Temporary" Value="Temporary" />
                                <asp:ListItem Text="Contract" Value="Contract" />
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td>Signed contract</td>
                        <td>
                            <asp:DropDownList ID="ddlSignedContract" runat="server">
                                <asp:ListItem Text="Select" Value="" />
                                <asp:ListItem Text="Yes" Value="Y" />
                                <asp:ListItem Text="No" Value="N" />
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td>Working time directive waiver</td>
                        <td><asp:CheckBox ID="chkWorkingTimeDirectiveWaiver" runat="server" /></td>
                    </tr>
                    <tr>
                        <td>Email</td>
                        <td>
                            <asp:TextBox ID="txtEmail" runat="server" MaxLength="200" />
                            <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail"
                                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"
                                ErrorMessage="Enter a valid email address." Text="*" Display="Dynamic" ValidationGroup="Employee" />
                        </td>
                    </tr>
                    <tr>
                        <td>Mobile</td>
                        <td><asp:TextBox ID="txtMobile" runat="server" MaxLength="50" /></td>
                    </tr>
                    <tr>
                        <td>Telephone 1</td>
                        <td><asp:TextBox ID="txtTelephone1" runat="server" MaxLength="50" /></td>
                    </tr>
                    <tr>
                        <td>Telephone 2</td>
                        <td><asp:TextBox ID="txtTelephone2" runat="server" MaxLength="50" /></td>
                    </tr>
                    <tr>
                        <td>Address</td>
                        <td><asp:TextBox ID="txtAddress" runat="server" TextMode="MultiLine" Rows="3" /></td>
                    </tr>
                    <tr>
                        <td>Postal code</td>
                        <td><asp:TextBox ID="txtPostalCode" runat="server" MaxLength="20" /></td>
                    </tr>
                    <tr>
                        <td>Status</td>
                        <td>
                            <%-- "C" is the default (current); "T" (terminated) keeps the resigned date and
                                 clears the clocking number on save. --%>
                            <asp:DropDownList ID="ddlStatus" runat="server">
                                <asp:ListItem Text="Current" Value="C" Selected="True" />
                                <asp:ListItem Text="Terminated" Value="T" />
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td>Resigned date</td>
                        <td>
                            <asp:TextBox ID="txtResignedDate" runat="server" MaxLength="10" />
                            <ajaxToolkit:CalendarExtender ID="ceResignedDate" runat="server" TargetControlID="txtResignedDate" />
                        </td>
                    </tr>
                    <tr>
                        <td>Reason for leaving</td>
                        <td><asp:TextBox ID="txtLeavingReason" runat="server" TextMode="MultiLine" Rows="3" /></td>
                    </tr>
                </table>
                <%-- Shown when the licence allows the employee portal or employee clocking. --%>
                <asp:Panel ID="pnlClockingEmployee" runat="server">
                    <table>
                        <tr>
                            <td>Allow employee clocking</td>
                            <td><asp:CheckBox ID="chkIsAllowEmployeeClocking" runat="server" /></td>
                        </tr>
                        <tr>
                            <td>Allow employee information</td>
                            <td><asp:CheckBox ID="chkIsAllowEmployeeInformation" runat="server" /></td>
                        </tr>
                        <tr>
                            <td>User name</td>
                            <td><asp:TextBox ID="txtUsername" runat="server" MaxLength="100" /></td>
                        </tr>
                        <tr>
                            <td>Password</td>
                            <td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" /></td>
                        </tr>
                        <tr>
                            <td>Confirm password</td>
                            <td>
                                <asp:TextBox ID="txtconfirmPassword" runat="server" TextMode="Password" MaxLength="50" />
                                <asp:CompareValidator ID="cvConfirmPassword" runat="server" ControlToValidate="txtconfirmPassword"
                                    ControlToCompare="txtPassword" Operator="Equal" Type="String"
                                    ErrorMessage="The password and its confirmation do not match." Text="*" Display="Dynamic"
                                    ValidationGroup="Employee" />
                            </td>
                        </tr>
                    </table>
                </asp:Panel>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpNextOfKin" runat="server" HeaderText="Next of kin">
            <ContentTemplate>
                <table>
                    <tr>
                        <th></th>
                        <th>Next of kin 1</th>
                        <th>Next of kin 2</th>
                    </tr>
                    <tr>
                        <td>First name</td>
                        <td><asp:TextBox ID="txtNKFirstName" runat="server" MaxLength="100" /></td>
                        <td><asp:TextBox ID="txtNKFirstName2" runat="server" MaxLength="100" /></td>
                    </tr>
                    <tr>
                        <td>Last name</td>
                        <td><asp:TextBox ID="txtNKLastName" runat="server" MaxLength="100" /></td>
                        <td><asp:TextBox ID="txtNKLastName2" runat="server" MaxLength="100" /></td>
                    </tr>
                    <tr>
                        <td>Telephone</td>
                        <td><asp:TextBox ID="txtNKTelephone" runat="server" MaxLength="50" /></td>
                        <td><asp:TextBox ID="txtNKTelephone2" runat="server" MaxLength="50" /></td>
                    </tr>
                    <tr>
                        <td>Mobile</td>
                        <td><asp:TextBox ID="txtNKMobile" runat="server" MaxLength="50" /></td>
                        <td><asp:TextBox ID="txtNKMobile2" runat="server" MaxLength="50" /></td>
                    </tr>
                    <tr>
                        <td>Address</td>
                        <td><asp:TextBox ID="txtNKAddress" runat="server" TextMode="MultiLine" Rows="3" /></td>
                        <td><asp:TextBox ID="txtNKAddress2" runat="server" TextMode="MultiLine" Rows="3" /></td>
                    </tr>
                    <tr>
                        <td>Postal code</td>
                        <td><asp:TextBox ID="txtNKPostalCode" runat="server" MaxLength="20" /></td>
                        <td><asp:TextBox ID="txtNKPostalCode2" runat="server" MaxLength="20" /></td>
                    </tr>
                </table>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpLeaveEntitlements" runat="server" HeaderText="Leave entitlements">
            <ContentTemplate>
                <p>
                    <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
                </p>
                <asp:Button ID="btnAddNew" runat="server" Text="Add leave entitlement" CausesValidation="false" OnClick="btnAddNew_Click" />
                <%-- The holiday and sick columns show days or hours as SessionUtility.Holiday_SickDay_DisplayUnit
                     says; gvLeaveDetailList_RowDataBound shows the matching text boxes and sets the masks. --%>
                <asp:GridView ID="gvLeaveDetailList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                    OnRowDataBound="gvLeaveDetailList_RowDataBound" OnSorting="gvLeaveDetailList_Sorting"
                    OnRowEditing="gvLeaveDetailList_RowEditing" OnRowCancelingEdit="gvLeaveDetailList_RowCancelingEdit"
                    OnRowUpdating="gvLeaveDetailList_RowUpdating" OnRowDeleting="gvLeaveDetailList_RowDeleting">
                    <Columns>
                        <asp:TemplateField HeaderText="Start date" SortExpression="StartDate">
                            <ItemTemplate>
                                <asp:Label ID="lblStartDate" runat="server" Text='<%# clsCommon.GetDateString(Eval("StartDate")) %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtStartDate" runat="server" MaxLength="10" Text='<%# clsCommon.GetDateString(Eval("StartDate")) %>' />
                                <ajaxToolkit:CalendarExtender ID="ceLeaveStartDate" runat="server" TargetControlID="txtStartDate" />
                                <asp:RequiredFieldValidator ID="rfvLeaveStartDate" runat="server" ControlToValidate="txtStartDate"
                                    ErrorMessage="Enter the start date." Display="Dynamic" ValidationGroup="LeaveDetail" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="End date" SortExpression="EndDate">
                            <ItemTemplate>
                                <asp:Label ID="lblEndDate" runat="server" Text='<%# clsCommon.GetDateString(Eval("EndDate")) %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtEndDate" runat="server" MaxLength="10" Text='<%# clsCommon.GetDateString(Eval("EndDate")) %>' />
                                <ajaxToolkit:CalendarExtender ID="ceLeaveEndDate" runat="server" TargetControlID="txtEndDate" />
                                <asp:RequiredFieldValidator ID="rfvLeaveEndDate" runat="server" ControlToValidate="txtEndDate"
                                    ErrorMessage="Enter the end date." Display="Dynamic" ValidationGroup="LeaveDetail" />
                                <asp:CompareValidator ID="cvLeaveEndDate" runat="server" ControlToValidate="txtEndDate"
                                    ControlToCompare="txtStartDate" Operator="GreaterThanEqual" Type="Date"
                                    ErrorMessage="End date must not be before the start date." Display="Dynamic" ValidationGroup="LeaveDetail" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Holiday entitlement">
                            <ItemTemplate>
                                <asp:Label ID="lblHolidayEntitlement" runat="server"
                                    Text='<%# DisplayHolidaySickDayAsPerDisplayFormat(Convert.ToString(Eval("HolidayEntitlementInDays")), Convert.ToString(Eval("HolidayEntitlementInHours"))) %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtHolidayInDays" runat="server" MaxLength="6" Text='<%# Eval("HolidayEntitlementInDays") %>' />
                                <asp:TextBox ID="txtHolidayInHours" runat="server" MaxLength="6" Text='<%# Eval("HolidayEntitlementInHours") %>' />
                                <ajaxToolkit:MaskedEditExtender ID="meeHolidayInHours" runat="server" TargetControlID="txtHolidayInHours"
                                    Mask="999:99" MaskType="Time" UserTimeFormat="TwentyFourHour" AcceptAMPM="false" />
                                <ajaxToolkit:MaskedEditValidator ID="mevHolidayInHours" runat="server" ControlToValidate="txtHolidayInHours"
                                    ControlExtender="meeHolidayInHours" IsValidEmpty="true"
                                    ValidationExpression="^[0-9_]{0,3}([:.][0-9_]{0,2})?$"
                                    InvalidValueMessage="Enter the holiday entitlement in hours (hhh:mm)." Display="Dynamic" ValidationGroup="LeaveDetail" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Sick days">
                            <ItemTemplate>
                                <asp:Label ID="lblSickDays" runat="server"
                                    Text='<%# DisplayHolidaySickDayAsPerDisplayFormat(Convert.ToString(Eval("SickDaysInDays")), Convert.ToString(Eval("SickDaysInHours"))) %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtSickDaysInDays" runat="server" MaxLength="6" Text='<%# Eval("SickDaysInDays") %>' />
                                <asp:TextBox ID="txtSickDaysInHours" runat="server" MaxLength="6" Text='<%# Eval("SickDaysInHours") %>' />
                                <ajaxToolkit:MaskedEditExtender ID="meeSickDaysInHours" runat="server" TargetControlID="txtSickDaysInHours"
                                    Mask="999:99" MaskType="Time" UserTimeFormat="TwentyFourHour" AcceptAMPM="false" />
                                <ajaxToolkit:MaskedEditValidator ID="mevSickDaysInHours" runat="server" ControlToValidate="txtSickDaysInHours"
                                    ControlExtender="meeSickDaysInHours" IsValidEmpty="true"
                                    ValidationExpression="^[0-9_]{0,3}([:.][0-9_]{0,2})?$"
                                    InvalidValueMessage="Enter the sick days in hours (hhh:mm)." Display="Dynamic" ValidationGroup="LeaveDetail" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Holiday left">
                            <ItemTemplate>
                                <%-- Set by gvLeaveDetailList_RowDataBound. --%>
                                <asp:Label ID="lblHolidayLeaveLeft" runat="server" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Sick days left">
                            <ItemTemplate>
                                <asp:Label ID="lblSickLeaveLeft" runat="server" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Edit">
                            <ItemTemplate>
                                <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                                    ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                                    ToolTip="Save" CommandName="Update" ValidationGroup="LeaveDetail" />
                                <asp:ImageButton ID="ibCancel" runat="server" ImageUrl="~/images/blank.png" AlternateText="Cancel"
                                    ToolTip="Cancel" CommandName="Cancel" CausesValidation="false" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Delete">
                            <ItemTemplate>
                                <asp:ImageButton ID="ibDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                                    ToolTip="Delete" CommandName="Delete" CausesValidation="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoLeaveDetails" runat="server" Text="No leave entitlements." />
                    </EmptyDataTemplate>
                </asp:GridView>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpWorkingRules" runat="server" HeaderText="Working rules">
            <ContentTemplate>
                <p>
                    <asp:Label ID="lblWorkingRuleErrMsg" runat="server" CssClass="error" />
                </p>
                <asp:Button ID="btnAddWorkingRule" runat="server" Text="Add working rule" CausesValidation="false" OnClick="btnAddWorkingRule_Click" />
                <asp:GridView ID="gvWorkingRules" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                    DataKeyNames="CurrentRowId" OnRowDataBound="gvWorkingRules_RowDataBound" OnSorting="gvWorkingRules_Sorting"
                    OnRowEditing="gvWorkingRules_RowEditing" OnRowCancelingEdit="gvWorkingRules_RowCancelingEdit"
                    OnRowUpdating="gvWorkingRules_RowUpdating" OnRowDeleting="gvWorkingRules_RowDeleting">
                    <Columns>
                        <asp:TemplateField HeaderText="Working rule" SortExpression="WorkingRuleName">
                            <ItemTemplate>
                                <asp:Label ID="lblWorkingRuleName" runat="server" Text='<%# Eval("WorkingRuleName") %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <%-- Filled and selected by gvWorkingRules_RowDataBound. --%>
                                <asp:DropDownList ID="ddlWorkingRule" runat="server" />
                                <asp:RequiredFieldValidator ID="rfvWorkingRule" runat="server" ControlToValidate="ddlWorkingRule"
                                    InitialValue="" ErrorMessage="Select the working rule." Display="Dynamic" ValidationGroup="WorkingRule" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Effective start date" SortExpression="EffectiveStartDate">
                            <ItemTemplate>
                                <asp:Label ID="lblEffectiveStartDate" runat="server" Text='<%# clsCommon.GetDateString(Eval("EffectiveStartDate")) %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtEffectiveStartDate" runat="server" MaxLength="10"
                                    Text='<%# clsCommon.GetDateString(Eval("EffectiveStartDate")) %>' />
                                <ajaxToolkit:CalendarExtender ID="ceEffectiveStartDate" runat="server" TargetControlID="txtEffectiveStartDate" />
                                <asp:RequiredFieldValidator ID="rfvEffectiveStartDate" runat="server" ControlToValidate="txtEffectiveStartDate"
                                    ErrorMessage="Enter the effective start date." Display="Dynamic" ValidationGroup="WorkingRule" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Effective end date" SortExpression="EffectiveEndDate">
                            <ItemTemplate>
                                <asp:Label ID="lblEffectiveEndDate" runat="server" Text='<%# clsCommon.GetDateString(Eval("EffectiveEndDate")) %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtEffectiveEndDate" runat="server" MaxLength="10"
                                    Text='<%# clsCommon.GetDateString(Eval("EffectiveEndDate")) %>' />
                                <ajaxToolkit:CalendarExtender ID="ceEffectiveEndDate" runat="server" TargetControlID="txtEffectiveEndDate" />
                                <asp:CompareValidator ID="cvEffectiveEndDate" runat="server" ControlToValidate="txtEffectiveEndDate"
                                    ControlToCompare="txtEffectiveStartDate" Operator="GreaterThanEqual" Type="Date"
                                    ErrorMessage="End date must not be before the start date." Display="Dynamic" ValidationGroup="WorkingRule" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Edit">
                            <ItemTemplate>
                                <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                                    ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                                    ToolTip="Save" CommandName="Update" ValidationGroup="WorkingRule" />
                                <asp:ImageButton ID="ibCancel" runat="server" ImageUrl="~/images/blank.png" AlternateText="Cancel"
                                    ToolTip="Cancel" CommandName="Cancel" CausesValidation="false" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Delete">
                            <ItemTemplate>
                                <asp:ImageButton ID="ibDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                                    ToolTip="Delete" CommandName="Delete" CausesValidation="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoWorkingRules" runat="server" Text="No working rules." />
                    </EmptyDataTemplate>
                </asp:GridView>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <%-- Disabled by the code for a new employee (nothing to apply a pattern to yet). --%>
        <ajaxToolkit:TabPanel ID="tpAppliedPatterns" runat="server" HeaderText="Applied patterns">
            <ContentTemplate>
                <p>
                    <asp:Label ID="lblAppliedPatternErrMsg" runat="server" CssClass="error" />
                </p>
                <asp:Button ID="btnAppliedPattern" runat="server" Text="Apply pattern" CausesValidation="false" OnClick="btnAddAppliedPattern_Click" />
                <asp:GridView ID="gvAppliedPatterns" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                    DataKeyNames="AppliedpatternID" OnRowDataBound="gvAppliedPatterns_RowDataBound" OnSorting="gvAppliedPatterns_Sorting"
                    OnRowEditing="gvAppliedPatterns_RowEditing" OnRowCancelingEdit="gvAppliedPatterns_RowCancelingEdit"
                    OnRowUpdating="gvAppliedPatterns_RowUpdating" OnRowDeleting="gvAppliedPatterns_RowDeleting">
                    <Columns>
                        <asp:TemplateField HeaderText="Pattern" SortExpression="PatternName">
                            <ItemTemplate>
                                <asp:Label ID="lblPatternName" runat="server" Text='<%# Eval("PatternName") %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <%-- Filled and selected by gvAppliedPatterns_RowDataBound. --%>
                                <asp:DropDownList ID="ddlPatternName" runat="server" AutoPostBack="true"
                                    OnSelectedIndexChanged="drpPattern_SelectedIndexChanged" />
                                <asp:RequiredFieldValidator ID="rfvPatternName" runat="server" ControlToValidate="ddlPatternName"
                                    InitialValue="" ErrorMessage="Select the pattern." Display="Dynamic" ValidationGroup="AppliedPattern" />
                                <%-- Shown by the code when the working rule takes per-day overtime targets; its
                                     onclick (set by the code) opens OpenOvertimeTargetPopup. --%>
                                <asp:ImageButton ID="ibEditAdd" runat="server" ImageUrl="~/images/blank.png" AlternateText="Overtime targets"
                                    ToolTip="Overtime targets" CausesValidation="false" Visible="false" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Start date" SortExpression="PatternStartDate">
                            <ItemTemplate>
                                <asp:Label ID="lblPatternStartDate" runat="server" Text='<%# clsCommon.GetDateString(Eval("PatternStartDate")) %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtPatternStartDate" runat="server" MaxLength="10"
                                    Text='<%# clsCommon.GetDateString(Eval("PatternStartDate")) %>' />
                                <ajaxToolkit:CalendarExtender ID="cePatternStartDate" runat="server" TargetControlID="txtPatternStartDate" />
                                <asp:RequiredFieldValidator ID="rfvPatternStartDate" runat="server" ControlToValidate="txtPatternStartDate"
                                    ErrorMessage="Enter the start date." Display="Dynamic" ValidationGroup="AppliedPattern" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="End date" SortExpression="PatternEndDate">
                            <ItemTemplate>
                                <asp:Label ID="lblPatternEndDate" runat="server" Text='<%# clsCommon.GetDateString(Eval("PatternEndDate")) %>' />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:TextBox ID="txtPatternEndDate" runat="server" MaxLength="10"
                                    Text='<%# clsCommon.GetDateString(Eval("PatternEndDate")) %>' />
                                <ajaxToolkit:CalendarExtender ID="cePatternEndDate" runat="server" TargetControlID="txtPatternEndDate" />
                                <asp:CompareValidator ID="cvPatternEndDate" runat="server" ControlToValidate="txtPatternEndDate"
                                    ControlToCompare="txtPatternStartDate" Operator="GreaterThanEqual" Type="Date"
                                    ErrorMessage="End date must not be before the start date." Display="Dynamic" ValidationGroup="AppliedPattern" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Edit">
                            <ItemTemplate>
                                <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                                    ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                            </ItemTemplate>
                            <EditItemTemplate>
                                <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                                    ToolTip="Save" CommandName="Update" ValidationGroup="AppliedPattern" />
                                <asp:ImageButton ID="ibCancel" runat="server" ImageUrl="~/images/blank.png" AlternateText="Cancel"
                                    ToolTip="Cancel" CommandName="Cancel" CausesValidation="false" />
                            </EditItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Delete">
                            <ItemTemplate>
                                <asp:ImageButton ID="ibDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                                    ToolTip="Delete" CommandName="Delete" CausesValidation="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoAppliedPatterns" runat="server" Text="No applied patterns." />
                    </EmptyDataTemplate>
                </asp:GridView>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpDeviceConfig" runat="server" HeaderText="Face scanners">
            <ContentTemplate>
                <%-- Rows are matched to the code's table by position, so the grid is not sorted. --%>
                <asp:GridView ID="gvEmployeeDeviceConfig" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:TemplateField HeaderText="Allowed">
                            <ItemTemplate>
                                <asp:CheckBox ID="chkEmployeeDeviceConfig" runat="server" AutoPostBack="true"
                                    Checked='<%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsChecked")) %>'
                                    OnCheckedChanged="chkEmployeeDeviceConfig_CheckedChanged" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Terminal">
                            <ItemTemplate>
                                <asp:Label ID="lblTerminalName" runat="server" Text='<%# Eval("TerminalName") %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoDevices" runat="server" Text="No face scanners." />
                    </EmptyDataTemplate>
                </asp:GridView>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" ValidationGroup="Employee" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
    </p>
    <%-- Posted back by Refresh() when the overtime target popup closes. --%>
    <asp:LinkButton ID="lnkRefreshData" runat="server" Text="Refresh" CausesValidation="false"
        OnClick="lnkRefreshData_Click" style="display:none" />
    <div id="divOvertimeTarget" style="display:none">
        <iframe id="ifrOvertimeTarget" src="about:blank" width="720" height="520" frameborder="0"></iframe>
    </div>
</div>
