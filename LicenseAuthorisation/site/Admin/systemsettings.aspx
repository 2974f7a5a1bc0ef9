<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_systemsettings" Title="System settings" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // Makes a text box editable or read-only. Read-only (not disabled) so that it still posts
        // its value: the server keeps a text box's old text when nothing is posted for it. When the
        // user switches the option off (clear), the box is emptied so the old value is not saved.
        function SetEditable(id, editable, clear) {
            var el = document.getElementById(id);
            if (!el) return;
            el.readOnly = !editable;
            el.style.backgroundColor = editable ? '' : '#eeeeee';
            if (!editable && clear) el.value = '';
        }
        // Turns a client-side validator on or off without showing its message at once.
        function SetValidator(id, enabled) {
            var v = document.getElementById(id);
            if (!v) return;
            v.enabled = enabled;
            if (!enabled) {
                v.isvalid = true;
                v.style.display = 'none';
            }
        }
        function IsChecked(id) {
            var el = document.getElementById(id);
            return el != null && el.checked;
        }
        // The three functions below are called by the page's start-up scripts (no argument) and by
        // the check boxes (clear = true).
        // E-mail sender address and name apply only when mail settings come from the site configuration.
        function chkUseEmailSettingFromWebConfig_ClientChange(clear) {
            var on = IsChecked('<%= chkUseEmailSettingFromWebConfig.ClientID %>');
            SetEditable('<%= txtEmailFrom.ClientID %>', on, clear);
            SetEditable('<%= txtEmailFromName.ClientID %>', on, clear);
            SetValidator('<%= rfvEmailFrom.ClientID %>', on);
            SetValidator('<%= rfvEmailFromName.ClientID %>', on);
        }
        // Proxy server and port apply when the proxy is on; user name and password when its
        // network credentials are on too.
        function chkProxyNetworkCredentialEnable_ClientChange(clear) {
            var proxy = IsChecked('<%= chkProxySettingEnable.ClientID %>');
            var chkCredentials = document.getElementById('<%= chkProxyNetworkCredentialEnable.ClientID %>');
            if (chkCredentials) {
                if (!proxy) chkCredentials.checked = false;
                chkCredentials.disabled = !proxy;
            }
            var credentials = proxy && IsChecked('<%= chkProxyNetworkCredentialEnable.ClientID %>');
            SetEditable('<%= txtProxyServer.ClientID %>', proxy, clear);
            SetEditable('<%= txtProxyPort.ClientID %>', proxy, clear);
            SetValidator('<%= rfvProxyServer.ClientID %>', proxy);
            SetValidator('<%= rfvProxyPort.ClientID %>', proxy);
            SetEditable('<%= txtProxyUserName.ClientID %>', credentials, clear);
            SetEditable('<%= txtProxyPassword.ClientID %>', credentials, clear);
            SetValidator('<%= rfvProxyUserName.ClientID %>', credentials);
            SetValidator('<%= rfvProxyPassword.ClientID %>', credentials);
        }
        // The export file path applies only while employee export is on.
        function Enable_txtEmployeeExportFilePath(clear) {
            var on = IsChecked('<%= chkEnableEmployeeExport.ClientID %>');
            SetEditable('<%= txtEmployeeExportFilePath.ClientID %>', on, clear);
            SetValidator('<%= rfvEmployeeExportFilePath.ClientID %>', on);
        }
        // The holiday/sick display unit must be chosen before its first save (it is locked afterwards).
        function CheckGeneral() {
            var ddl = document.getElementById('<%= drpHSDayDisplay.ClientID %>');
            if (ddl && !ddl.disabled && ddl.value == '-1') {
                alert('Select the holiday/sick day display unit.');
                return false;
            }
            return true;
        }
        // "Send templates" of a face scanner row: PopupFaceScanners.aspx in the frame at the bottom.
        function ShowFaceScannerPopup(id) {
            document.getElementById('ifrFaceScanners').src = '<%= ResolveUrl("~/Admin/PopupFaceScanners.aspx") %>?ClockingDeviceConfigurationID=' + id;
            document.getElementById('divFaceScanners').style.display = 'block';
            document.getElementById('divFaceScanners').scrollIntoView();
            return false;
        }
        // Called by the popup once the templates are stored (window.parent.Refresh()), and by Close.
        function Refresh() {
            document.getElementById('divFaceScanners').style.display = 'none';
            document.getElementById('ifrFaceScanners').src = 'about:blank';
            return false;
        }
    </script>
    <h2>System settings</h2>

    <fieldset>
        <legend>General</legend>
        <p>
            <asp:Label ID="lblErrorGeneral" runat="server" CssClass="error" />
            <asp:Label ID="lblSuccessGeneral" runat="server" CssClass="message" />
        </p>
        <table>
            <tr>
                <td>Display duration unit</td>
                <td><asp:DropDownList ID="drpDisplayDurationUnit" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvDisplayDurationUnit" runat="server" ControlToValidate="drpDisplayDurationUnit"
                        InitialValue="-1" ErrorMessage="Select the display duration unit." Display="Dynamic" ValidationGroup="General" /></td>
            </tr>
            <tr>
                <td>Holiday/sick day display unit</td>
                <td><asp:DropDownList ID="drpHSDayDisplay" runat="server" />
                    <asp:HiddenField ID="hdnHSDayDisplay" runat="server" />
                    (can be set only once)</td>
            </tr>
            <tr>
                <td>Date culture</td>
                <td><asp:DropDownList ID="drpCulture" runat="server">
                        <asp:ListItem Value="en-GB" Text="English (United Kingdom) - dd/MM/yyyy" />
                        <asp:ListItem Value="en-US" Text="English (United States) - M/d/yyyy" />
                        <asp:ListItem Value="en-IE" Text="English (Ireland) - dd/MM/yyyy" />
                        <asp:ListItem Value="en-AU" Text="English (Australia) - d/MM/yyyy" />
                        <asp:ListItem Value="en-NZ" Text="English (New Zealand) - d/MM/yyyy" />
                        <asp:ListItem Value="en-ZA" Text="English (South Africa) - yyyy/MM/dd" />
                    </asp:DropDownList></td>
            </tr>
            <tr>
                <td>Time format</td>
                <td><asp:TextBox ID="txtTimeFormat" runat="server" MaxLength="20" ToolTip="e.g. HH:mm" /></td>
            </tr>
            <tr>
                <td>Records per page</td>
                <td><asp:DropDownList ID="ddlRecords" runat="server">
                        <asp:ListItem Value="10" Text="10" />
                        <asp:ListItem Value="15" Text="15" />
                        <asp:ListItem Value="20" Text="20" />
                        <asp:ListItem Value="25" Text="25" />
                        <asp:ListItem Value="50" Text="50" />
                        <asp:ListItem Value="100" Text="100" />
                    </asp:DropDownList></td>
            </tr>
            <tr>
                <td>Lock date</td>
                <td><asp:CheckBox ID="chkEnableCurrentDateLock" runat="server" Text="Enable the current lock date" /></td>
            </tr>
            <tr>
                <td>Leave requests</td>
                <td><asp:CheckBox ID="chkEnableLeaveRequests" runat="server" Text="Enable leave requests" /></td>
            </tr>
            <tr>
                <td>Who's in screen</td>
                <td><asp:CheckBox ID="chkEnableWhoseInScreen" runat="server" Text="Enable for manual clocking" />
                    <asp:CheckBox ID="chkEnableMobileClocking" runat="server" Text="Enable for mobile clocking" /></td>
            </tr>
            <tr>
                <td>Split schedule shifts</td>
                <td><asp:CheckBox ID="chkEnableSplitScheduleShifts" runat="server" Text="Enable split schedule shifts" /></td>
            </tr>
            <tr>
                <td>Employee export</td>
                <td><asp:CheckBox ID="chkEnableEmployeeExport" runat="server" Text="Enable employee export" onclick="Enable_txtEmployeeExportFilePath(true);" /></td>
            </tr>
            <tr>
                <td>Employee export file path</td>
                <td><asp:TextBox ID="txtEmployeeExportFilePath" runat="server" MaxLength="500" />
                    <asp:RequiredFieldValidator ID="rfvEmployeeExportFilePath" runat="server" ControlToValidate="txtEmployeeExportFilePath"
                        ErrorMessage="Enter the employee export file path." Display="Dynamic" ValidationGroup="General" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSaveGeneral" runat="server" Text="Save" ValidationGroup="General"
            OnClientClick="if (!CheckGeneral()) return false;" OnClick="btnSaveGeneral_Click" />
        <asp:Button ID="btnDisabledGeneral" runat="server" Text="Save" Enabled="false" Visible="false" CausesValidation="false" />
    </fieldset>

    <fieldset>
        <legend>Warnings</legend>
        <p>
            <asp:Label ID="lblErrorWarning" runat="server" CssClass="error" />
            <asp:Label ID="lblSuccessWarning" runat="server" CssClass="message" />
        </p>
        <table>
            <tr>
                <td>Absent code</td>
                <td><asp:DropDownList ID="ddlWarningAbsentCode" runat="server" /></td>
            </tr>
            <tr>
                <td>Late code</td>
                <td><asp:DropDownList ID="ddlWarningLateCode" runat="server" /></td>
            </tr>
            <tr>
                <td>Forgotten code</td>
                <td><asp:DropDownList ID="ddlForgottenCode" runat="server" /></td>
            </tr>
            <tr>
                <td>Early out code</td>
                <td><asp:DropDownList ID="ddlEarlyOutCode" runat="server" /></td>
            </tr>
            <tr>
                <td>Break exceeded code</td>
                <td><asp:DropDownList ID="ddlBreakExceededCode" runat="server" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSaveWarnings" runat="server" Text="Save" ValidationGroup="Warnings" OnClick="btnSaveWarnings_Click" />
        <asp:Button ID="btnDisableWarnings" runat="server" Text="Save" Enabled="false" Visible="false" CausesValidation="false" />
    </fieldset>

    <fieldset>
        <legend>Web configuration</legend>
        <p>
            <asp:Label ID="lblErrorMessageTpWeb" runat="server" CssClass="error" />
            <asp:Label ID="lblSuccessMessageTpWeb" runat="server" CssClass="message" />
        </p>
        <table>
            <tr>
                <td>Site URL</td>
                <td><asp:TextBox ID="txtSiteURL" runat="server" MaxLength="500" /></td>
            </tr>
            <tr>
                <td>Support e-mail</td>
                <td><asp:TextBox ID="txtSupportEmail" runat="server" MaxLength="200" /></td>
            </tr>
            <tr>
                <td>CC support e-mail</td>
                <td><asp:TextBox ID="txtCCSupportEmail" runat="server" MaxLength="200" /></td>
            </tr>
            <tr>
                <td>Support phone</td>
                <td><asp:TextBox ID="txtSupportPhoneNo" runat="server" MaxLength="50" /></td>
            </tr>
            <tr>
                <td>Support website</td>
                <td><asp:TextBox ID="txtSupportWebsite" runat="server" MaxLength="200" /></td>
            </tr>
            <tr>
                <td>Admin e-mail</td>
                <td><asp:TextBox ID="txtAdminEmail" runat="server" MaxLength="200" /></td>
            </tr>
            <tr>
                <td>Notification count</td>
                <td><asp:TextBox ID="txtNotificationCount" runat="server" MaxLength="5" />
                    <asp:CompareValidator ID="cvNotificationCount" runat="server" ControlToValidate="txtNotificationCount" Operator="DataTypeCheck"
                        Type="Integer" ErrorMessage="Enter a whole number." Display="Dynamic" ValidationGroup="WebConfig" /></td>
            </tr>
            <tr>
                <td>E-mail sender</td>
                <td><asp:CheckBox ID="chkUseEmailSettingFromWebConfig" runat="server" Text="Use the e-mail settings of the site configuration"
                        onclick="chkUseEmailSettingFromWebConfig_ClientChange(true);" /></td>
            </tr>
            <tr>
                <td>E-mail from</td>
                <td><asp:TextBox ID="txtEmailFrom" runat="server" MaxLength="200" />
                    <asp:RequiredFieldValidator ID="rfvEmailFrom" runat="server" ControlToValidate="txtEmailFrom"
                        ErrorMessage="Enter the sender e-mail address." Display="Dynamic" ValidationGroup="WebConfig" /></td>
            </tr>
            <tr>
                <td>E-mail from name</td>
                <td><asp:TextBox ID="txtEmailFromName" runat="server" MaxLength="200" />
                    <asp:RequiredFieldValidator ID="rfvEmailFromName" runat="server" ControlToValidate="txtEmailFromName"
                        ErrorMessage="Enter the sender name." Display="Dynamic" ValidationGroup="WebConfig" /></td>
            </tr>
            <tr>
                <td>SMTP host</td>
                <td><asp:TextBox ID="txtSmtpHost" runat="server" MaxLength="200" /></td>
            </tr>
            <tr>
                <td>SMTP port</td>
                <td><asp:TextBox ID="txtSmtpPortNumber" runat="server" MaxLength="5" />
                    <asp:CompareValidator ID="cvSmtpPortNumber" runat="server" ControlToValidate="txtSmtpPortNumber" Operator="DataTypeCheck"
                        Type="Integer" ErrorMessage="Enter a port number." Display="Dynamic" ValidationGroup="WebConfig" /></td>
            </tr>
            <tr>
                <td>SMTP user name</td>
                <td><asp:TextBox ID="txtSmtpUserName" runat="server" MaxLength="200" /></td>
            </tr>
            <tr>
                <td>SMTP password</td>
                <td><asp:TextBox ID="txtSmtpPasswrod" runat="server" MaxLength="200" /></td>
            </tr>
            <tr>
                <td>Secure sockets layer</td>
                <td><asp:CheckBox ID="chkEnableSecureSocketsLayer" runat="server" Text="Send e-mail over SSL" /></td>
            </tr>
            <tr>
                <td>Proxy</td>
                <td><asp:CheckBox ID="chkProxySettingEnable" runat="server" Text="Use a proxy server"
                        onclick="chkProxyNetworkCredentialEnable_ClientChange(true);" /></td>
            </tr>
            <tr>
                <td>Proxy server</td>
                <td><asp:TextBox ID="txtProxyServer" runat="server" MaxLength="200" />
                    <asp:RequiredFieldValidator ID="rfvProxyServer" runat="server" ControlToValidate="txtProxyServer"
                        ErrorMessage="Enter the proxy server." Display="Dynamic" ValidationGroup="WebConfig" /></td>
            </tr>
            <tr>
                <td>Proxy port</td>
                <td><asp:TextBox ID="txtProxyPort" runat="server" MaxLength="5" />
                    <asp:RequiredFieldValidator ID="rfvProxyPort" runat="server" ControlToValidate="txtProxyPort"
                        ErrorMessage="Enter the proxy port." Display="Dynamic" ValidationGroup="WebConfig" />
                    <asp:CompareValidator ID="cvProxyPort" runat="server" ControlToValidate="txtProxyPort" Operator="DataTypeCheck"
                        Type="Integer" ErrorMessage="Enter a port number." Display="Dynamic" ValidationGroup="WebConfig" /></td>
            </tr>
            <tr>
                <td>Proxy credentials</td>
                <td><asp:CheckBox ID="chkProxyNetworkCredentialEnable" runat="server" Text="The proxy needs a user name and password"
                        onclick="chkProxyNetworkCredentialEnable_ClientChange(true);" /></td>
            </tr>
            <tr>
                <td>Proxy user name</td>
                <td><asp:TextBox ID="txtProxyUserName" runat="server" MaxLength="200" />
                    <asp:RequiredFieldValidator ID="rfvProxyUserName" runat="server" ControlToValidate="txtProxyUserName"
                        ErrorMessage="Enter the proxy user name." Display="Dynamic" ValidationGroup="WebConfig" /></td>
            </tr>
            <tr>
                <td>Proxy password</td>
                <td><asp:TextBox ID="txtProxyPassword" runat="server" MaxLength="200" />
                    <asp:RequiredFieldValidator ID="rfvProxyPassword" runat="server" ControlToValidate="txtProxyPassword"
                        ErrorMessage="Enter the proxy password." Display="Dynamic" ValidationGroup="WebConfig" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSaveWenConfigSettings" runat="server" Text="Save" ValidationGroup="WebConfig" OnClick="btnSaveWenConfigSettings_Click" />
        <asp:Button ID="btnDisableSaveWenConfigSettings" runat="server" Text="Save" Enabled="false" Visible="false" CausesValidation="false" />
    </fieldset>

    <fieldset>
        <legend>Clocking devices</legend>
        <p>
            <asp:Label ID="lblDeviceErrorMessage" runat="server" CssClass="error" />
        </p>
        <div class="search">
            <asp:Label ID="lblSearchClockingDevice" runat="server" AssociatedControlID="ddlClockingDevice" Text="Device type" />
            <asp:DropDownList ID="ddlClockingDevice" runat="server" />
            <asp:CheckBox ID="chkIsActive" runat="server" Text="Active" ToolTip="Ticked: active devices; not ticked: inactive devices" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add new" CausesValidation="false" OnClick="btnAddNew_Click" />
        </div>
        <%-- Port number applies to face scanners (device type 2), file path to CSV readers (5); device ID
             and IP address to all other types. The code shows/hides and enables/disables them. --%>
        <asp:GridView ID="gvDeviceConfig" runat="server" AutoGenerateColumns="false" AllowSorting="true"
            DataKeyNames="ClockingDeviceConfigurationID" OnRowDataBound="gvDeviceConfig_RowDataBound"
            OnSorting="gvDeviceConfig_Sorting" OnRowCommand="gvDeviceConfig_RowCommand"
            OnRowEditing="gvDeviceConfig_RowEditing" OnRowCancelingEdit="gvDeviceConfig_RowCancelingEdit"
            OnRowUpdating="gvDeviceConfig_RowUpdating" OnRowDeleting="gvDeviceConfig_RowDeleting">
            <Columns>
                <asp:TemplateField HeaderText="Device type" SortExpression="ClockingDeviceName">
                    <ItemTemplate>
                        <asp:Label ID="lblClockingDeviceName" runat="server" Text='<%# Eval("ClockingDeviceName") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:DropDownList ID="drpDevice" runat="server" AutoPostBack="true" CausesValidation="false"
                            OnSelectedIndexChanged="drpDevice_SelectedIndexChanged" />
                        <asp:RequiredFieldValidator ID="rfvDevice" runat="server" ControlToValidate="drpDevice"
                            ErrorMessage="Select the device type." Display="Dynamic" ValidationGroup="DeviceConfig" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Terminal name" SortExpression="TerminalName">
                    <ItemTemplate>
                        <asp:Label ID="lblTerminalName" runat="server" Text='<%# Eval("TerminalName") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtTerminalName" runat="server" MaxLength="200" Text='<%# Eval("TerminalName") %>' />
                        <asp:RequiredFieldValidator ID="rfvTerminalName" runat="server" ControlToValidate="txtTerminalName"
                            ErrorMessage="Enter the terminal name." Display="Dynamic" ValidationGroup="DeviceConfig" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Device ID" SortExpression="DeviceID">
                    <ItemTemplate>
                        <asp:Label ID="lblDeviceID" runat="server" Text='<%# Eval("DeviceID") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtDeviceID" runat="server" MaxLength="18" />
                        <asp:RequiredFieldValidator ID="reqDeviceID" runat="server" ControlToValidate="txtDeviceID"
                            ErrorMessage="Enter the device ID." Display="Dynamic" ValidationGroup="DeviceConfig" />
                        <asp:CompareValidator ID="cvDeviceID" runat="server" ControlToValidate="txtDeviceID" Operator="DataTypeCheck"
                            Type="Integer" ErrorMessage="Enter a whole number." Display="Dynamic" ValidationGroup="DeviceConfig" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="IP address" SortExpression="IPAddress">
                    <ItemTemplate>
                        <asp:Label ID="lblIPAddress" runat="server" Text='<%# Eval("IPAddress") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtIPAddress" runat="server" MaxLength="50" Text='<%# Eval("IPAddress") %>' />
                        <asp:RequiredFieldValidator ID="reqIPAddress" runat="server" ControlToValidate="txtIPAddress"
                            ErrorMessage="Enter the IP address." Display="Dynamic" ValidationGroup="DeviceConfig" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Port" SortExpression="PortNumber">
                    <ItemTemplate>
                        <asp:Label ID="lblPortNumber" runat="server" Text='<%# Eval("PortNumber") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtPortNumber" runat="server" MaxLength="10" Text='<%# Eval("PortNumber") %>' />
                        <asp:RequiredFieldValidator ID="rfvPortNumber" runat="server" ControlToValidate="txtPortNumber"
                            ErrorMessage="Enter the port number." Display="Dynamic" ValidationGroup="DeviceConfig" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="File path" SortExpression="FilePath">
                    <ItemTemplate>
                        <asp:Label ID="lblFilePath" runat="server" Text='<%# Eval("FilePath") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtFilePath" runat="server" MaxLength="500" Text='<%# Eval("FilePath") %>' />
                        <asp:RequiredFieldValidator ID="rfvFilePath" runat="server" ControlToValidate="txtFilePath"
                            ErrorMessage="Enter the file path." Display="Dynamic" ValidationGroup="DeviceConfig" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Templates">
                    <ItemTemplate>
                        <%-- Enabled by the code only for face scanner rows (device type 2). --%>
                        <asp:Button ID="btnSendTemplates" runat="server" Text="Send templates" CausesValidation="false"
                            OnClientClick='<%# "return ShowFaceScannerPopup(" + Eval("ClockingDeviceConfigurationID") + ");" %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Active" SortExpression="IsActive">
                    <ItemTemplate>
                        <asp:ImageButton ID="btnInactivateUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Active (click to inactivate)"
                            ToolTip="Inactivate" CommandName="Inactivate" CommandArgument='<%# Eval("ClockingDeviceConfigurationID") %>'
                            CausesValidation="false" Visible='<%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsActive")) %>' />
                        <asp:ImageButton ID="btnActivateUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Inactive (click to activate)"
                            ToolTip="Activate" CommandName="Activate" CommandArgument='<%# Eval("ClockingDeviceConfigurationID") %>'
                            CausesValidation="false" Visible='<%# !TAClientCommon.clsCheckDBNull.ToBool(Eval("IsActive")) %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:Label ID="lblIsActive" runat="server" Text='<%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsActive")) ? "Active" : "Inactive" %>' />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Edit">
                    <ItemTemplate>
                        <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                            ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                            ToolTip="Save" CommandName="Update" ValidationGroup="DeviceConfig" />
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
                <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
            </EmptyDataTemplate>
        </asp:GridView>
        <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
    </fieldset>

    <div id="divFaceScanners" style="display: none">
        <iframe id="ifrFaceScanners" src="about:blank" width="600" height="400" frameborder="0"></iframe>
        <br />
        <input type="button" value="Close" onclick="return Refresh();" />
    </div>
</asp:Content>
