<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_User" Title="User" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // The rights lists: a read-only text box shows the names ticked in its check box list,
        // the "All" box ticks or clears the whole list, and the hidden field keeps the ticked
        // positions.
        function listBoxes(listId) {
            var list = document.getElementById(listId);
            return list ? list.getElementsByTagName('input') : [];
        }

        function showSelection(chkAllId, listId, textId, hiddenId) {
            var boxes = listBoxes(listId), names = [], positions = [], all = boxes.length > 0;
            for (var i = 0; i < boxes.length; i++) {
                if (boxes[i].checked) {
                    var label = boxes[i].parentNode.getElementsByTagName('label')[0];
                    names.push(label ? (label.textContent || label.innerText) : '');
                    positions.push(i);
                } else {
                    all = false;
                }
            }
            var chkAll = document.getElementById(chkAllId);
            var text = document.getElementById(textId);
            var hidden = document.getElementById(hiddenId);
            if (chkAll) { chkAll.checked = all; }
            if (text) { text.value = names.join(', '); }
            if (hidden) { hidden.value = positions.join(','); }
        }

        function CheckItem(chkAllId, listId, textId, hiddenId) {
            showSelection(chkAllId, listId, textId, hiddenId);
        }

        function CheckAllItem(chkAllId, listId, textId, hiddenId) {
            var chkAll = document.getElementById(chkAllId);
            var boxes = listBoxes(listId);
            for (var i = 0; i < boxes.length; i++) {
                if (!boxes[i].disabled) { boxes[i].checked = chkAll.checked; }
            }
            showSelection(chkAllId, listId, textId, hiddenId);
        }
    </script>
    <h2><asp:Label ID="lblHeader" runat="server" Text="User" /></h2>
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
        <asp:Label ID="lblSuccessMsg" runat="server" CssClass="message" />
    </p>
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" CssClass="error" />
    <ajaxToolkit:TabContainer ID="tcUser" runat="server">
        <ajaxToolkit:TabPanel ID="tpUser" runat="server" HeaderText="User details">
            <ContentTemplate>
                <table>
                    <tr>
                        <td><asp:Literal ID="ltfirstName" runat="server" Text="First name" /></td>
                        <td>
                            <asp:TextBox ID="txtfirstname" runat="server" MaxLength="100" />
                            <asp:RequiredFieldValidator ID="rfvfirstname" runat="server" ControlToValidate="txtfirstname"
                                ErrorMessage="Enter the first name." Text="*" Display="Dynamic" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Literal ID="ltLastName" runat="server" Text="Last name" /></td>
                        <td>
                            <asp:TextBox ID="txtLastName" runat="server" MaxLength="100" />
                            <asp:RequiredFieldValidator ID="rfvLastName" runat="server" ControlToValidate="txtLastName"
                                ErrorMessage="Enter the last name." Text="*" Display="Dynamic" />
                        </td>
                    </tr>
                    <tr>
                        <td>User name</td>
                        <td>
                            <asp:TextBox ID="txtsername" runat="server" MaxLength="100" />
                            <asp:RequiredFieldValidator ID="rfvUsername" runat="server" ControlToValidate="txtsername"
                                ErrorMessage="Enter the user name." Text="*" Display="Dynamic" />
                        </td>
                    </tr>
                    <tr>
                        <td>Password</td>
                        <td>
                            <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" />
                            <asp:RequiredFieldValidator ID="rfvpassword" runat="server" ControlToValidate="txtPassword"
                                ErrorMessage="Enter the password." Text="*" Display="Dynamic" />
                        </td>
                    </tr>
                    <tr>
                        <td>Confirm password</td>
                        <td>
                            <asp:TextBox ID="txtconfirmPassword" runat="server" TextMode="Password" MaxLength="50" />
                            <asp:RequiredFieldValidator ID="rfvconfirmpassword" runat="server" ControlToValidate="txtconfirmPassword"
                                ErrorMessage="Confirm the password." Text="*" Display="Dynamic" />
                            <asp:CompareValidator ID="cmppassword" runat="server" ControlToValidate="txtconfirmPassword"
                                ControlToCompare="txtPassword" Operator="Equal" Type="String"
                                ErrorMessage="The password and its confirmation do not match." Text="*" Display="Dynamic" />
                        </td>
                    </tr>
                    <tr>
                        <td>Email address</td>
                        <td>
                            <asp:TextBox ID="txtEmail" runat="server" MaxLength="200" />
                            <asp:RequiredFieldValidator ID="rfvemail" runat="server" ControlToValidate="txtEmail"
                                ErrorMessage="Enter the email address." Text="*" Display="Dynamic" />
                            <asp:RegularExpressionValidator ID="rgemail" runat="server" ControlToValidate="txtEmail"
                                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"
                                ErrorMessage="Enter a valid email address." Text="*" Display="Dynamic" />
                        </td>
                    </tr>
                    <tr id="trActiveInactive" runat="server">
                        <td>Status</td>
                        <td>
                            <asp:DropDownList ID="drpactiveuser" runat="server">
                                <asp:ListItem Text="Active" Value="1" Selected="True" />
                                <asp:ListItem Text="Inactive" Value="0" />
                            </asp:DropDownList>
                        </td>
                    </tr>
                </table>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpUserRights" runat="server" HeaderText="User rights">
            <ContentTemplate>
                <table>
                    <tr>
                        <td>Companies</td>
                        <td>
                            <input type="hidden" id="hdnCompanyVal" runat="server" />
                            <asp:TextBox ID="txtCompanyCombo" runat="server" ReadOnly="true" />
                            <ajaxToolkit:PopupControlExtender ID="pceCompanyCombo" runat="server"
                                TargetControlID="txtCompanyCombo" PopupControlID="pnlCompanyCombo" Position="Bottom" />
                            <asp:Panel ID="pnlCompanyCombo" runat="server">
                                <asp:CheckBox ID="chkCompanyAll" runat="server" Text="All" AutoPostBack="true"
                                    OnCheckedChanged="chkCompanyAll_CheckedChanged" />
                                <asp:CheckBoxList ID="cblCompany" runat="server" AutoPostBack="true"
                                    OnSelectedIndexChanged="cblCompany_SelectedIndexChanged" />
                            </asp:Panel>
                        </td>
                    </tr>
                    <tr>
                        <td>Branches</td>
                        <td>
                            <input type="hidden" id="hdnBranchVal" runat="server" />
                            <asp:TextBox ID="txtBranchCombo" runat="server" ReadOnly="true" />
                            <ajaxToolkit:PopupControlExtender ID="pceBranchCombo" runat="server"
                                TargetControlID="txtBranchCombo" PopupControlID="pnlBranchCombo" Position="Bottom" />
                            <asp:Panel ID="pnlBranchCombo" runat="server">
                                <asp:CheckBox ID="chkBranchAll" runat="server" Text="All" />
                                <asp:CheckBoxList ID="cblBranch" runat="server" />
                            </asp:Panel>
                        </td>
                    </tr>
                    <tr>
                        <td>Departments</td>
                        <td>
                            <asp:UpdatePanel ID="upDepartment" runat="server">
                                <ContentTemplate>
                                    <input type="hidden" id="hdnDepartmentVal" runat="server" />
                                    <asp:TextBox ID="txtDepartmentCombo" runat="server" ReadOnly="true" />
                                    <ajaxToolkit:PopupControlExtender ID="pceDepartmentCombo" runat="server"
                                        TargetControlID="txtDepartmentCombo" PopupControlID="pnlDepartmentCombo" Position="Bottom" />
                                    <asp:Panel ID="pnlDepartmentCombo" runat="server">
                                        <asp:CheckBox ID="chkDepartmentAll" runat="server" Text="All" AutoPostBack="true"
                                            OnCheckedChanged="chkDepartmentAll_CheckedChanged" />
                                        <asp:CheckBoxList ID="cblDepartment" runat="server" AutoPostBack="true"
                                            OnSelectedIndexChanged="cblDepartment_SelectedIndexChanged" />
                                    </asp:Panel>
                                </ContentTemplate>
                            </asp:UpdatePanel>
                        </td>
                    </tr>
                    <tr>
                        <td>Designations</td>
                        <td>
                            <asp:UpdatePanel ID="upDesignation" runat="server">
                                <ContentTemplate>
                                    <input type="hidden" id="hdnDesignationVal" runat="server" />
                                    <asp:TextBox ID="txtDesignationCombo" runat="server" ReadOnly="true" />
                                    <ajaxToolkit:PopupControlExtender ID="pceDesignationCombo" runat="server"
                                        TargetControlID="txtDesignationCombo" PopupControlID="pnlDesignationCombo" Position="Bottom" />
                                    <asp:Panel ID="pnlDesignationCombo" runat="server">
                                        <asp:CheckBox ID="chkDesignationAll" runat="server" Text="All" />
                                        <asp:CheckBoxList ID="cblDesignation" runat="server" />
                                    </asp:Panel>
                                </ContentTemplate>
                            </asp:UpdatePanel>
                        </td>
                    </tr>
                    <tr>
                        <td>Grades</td>
                        <td>
                            <input type="hidden" id="hdnGradeVal" runat="server" />
                            <asp:TextBox ID="txtGradeCombo" runat="server" ReadOnly="true" />
                            <ajaxToolkit:PopupControlExtender ID="pceGradeCombo" runat="server"
                                TargetControlID="txtGradeCombo" PopupControlID="pnlGradeCombo" Position="Bottom" />
                            <asp:Panel ID="pnlGradeCombo" runat="server">
                                <asp:CheckBox ID="chkGradeAll" runat="server" Text="All" />
                                <asp:CheckBoxList ID="cblGrade" runat="server" />
                            </asp:Panel>
                        </td>
                    </tr>
                </table>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
    </p>
</asp:Content>
