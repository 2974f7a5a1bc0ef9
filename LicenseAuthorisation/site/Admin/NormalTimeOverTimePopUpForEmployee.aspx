<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Admin_NormalTimeOverTimePopUpForEmployee" Title="Normal Time and Overtime Targets" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened in a frame by ApplyPatternTabForEmployeePopUp.aspx (its OpenOverTimePopUp) with Data = encoded
         "OverTimeOption=..&ShiftScheduleID=..&IsAppliedPattern=true&SchedulePatternID=..&PatternStartDate=yyyy-MM-dd
         &PatternEndDate=yyyy-MM-dd&EmployeeIDRef=..&ShiftTime=.." (or CopiedFromEmployeeIdRef / CopiedStartDate /
         CopiedEndDate when IsAppliedPattern is false). Option 1 (targets of hours per day) shows the overtime targets
         of each day of the shift, kept in Session["dtOvertimeTargetAppliedPattern"] (SessionUtility); any other option
         shows the shift's normal-time target, kept in Session["dtExpectedNormalCategory"]. Finish calls
         window.parent.CloseOverTimePopUp() (applied pattern) or window.parent.CloseNormalTimePopUp() (pasted pattern),
         which the parent defines. --%>
    <asp:Panel ID="pnlOverTime" runat="server">
        <h2>Overtime targets</h2>
        <p>
            <asp:Label ID="lblErrorMessage" runat="server" CssClass="error" />
            <asp:Label ID="lblWeekEntryMsg" runat="server" CssClass="error" />
        </p>
        <table>
            <tr>
                <td><asp:Label ID="lblDayOfWeek" runat="server" AssociatedControlID="ddlDayOfWeek" Text="Day of week" /></td>
                <td>
                    <asp:DropDownList ID="ddlDayOfWeek" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDayOfWeek_SelectedIndexChanged">
                        <asp:ListItem Text="Select Day Of Week" Value="0" />
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td colspan="2">
                    <asp:CheckBox ID="chkApplyAll" runat="server" Text="Apply the first day's targets to every day"
                        AutoPostBack="true" OnCheckedChanged="chkApplyAll_CheckedChanged" />
                </td>
            </tr>
        </table>
        <asp:GridView ID="gvAddTargetHours" runat="server" AutoGenerateColumns="false" DataKeyNames="RowID"
            OnRowDataBound="gvAddTargetHours_RowDataBound" OnRowEditing="gvAddTargetHours_RowEditing"
            OnRowUpdating="gvAddTargetHours_RowUpdating" OnRowCancelingEdit="gvAddTargetHours_RowCancelEditing"
            OnRowDeleting="gvAddTargetHours_RowDeleting">
            <Columns>
                <asp:TemplateField HeaderText="Day">
                    <ItemTemplate>
                        <asp:Label ID="lblDayName" runat="server" Text='<%# Eval("DayName") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Target hours">
                    <ItemTemplate>
                        <asp:Label ID="lblTargetHours" runat="server" Text='<%# Eval("TargetHours") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtTargetHours" runat="server" MaxLength="5" Width="60" />
                        <ajaxToolkit:MaskedEditExtender ID="meeTargetHours" runat="server" TargetControlID="txtTargetHours" />
                        <asp:RequiredFieldValidator ID="rfvTargetHours" runat="server" ControlToValidate="txtTargetHours"
                            ErrorMessage="Enter the target hours." Display="Dynamic" ValidationGroup="vgTargetHours" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Category">
                    <ItemTemplate>
                        <asp:Label ID="lblTimeCategoryCode" runat="server" Text='<%# Eval("TimeCategoryCode") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:DropDownList ID="drpTimeCategory" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvTimeCategory" runat="server" ControlToValidate="drpTimeCategory"
                            InitialValue="" ErrorMessage="Select the category." Display="Dynamic" ValidationGroup="vgTargetHours" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Edit">
                    <ItemTemplate>
                        <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                            ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                            ToolTip="Save" CommandName="Update" ValidationGroup="vgTargetHours" />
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
                <asp:Label ID="lblNoTargets" runat="server" Text="No targets." />
            </EmptyDataTemplate>
        </asp:GridView>
        <asp:Button ID="btnAddDays" runat="server" Text="Add target" CausesValidation="false" OnClick="btnAddDays_Click" />
        <%-- Save keeps the targets in the session without closing; Finish checks, keeps them and closes. --%>
        <asp:Button ID="btnSaveDayAdd" runat="server" Text="Save" CausesValidation="false" OnClick="btnFinishDayAdd_OnClick" />
        <asp:Button ID="btnFinishDayAdd" runat="server" Text="Finish" CausesValidation="false" OnClick="btnFinishDayAdd_Click" />
    </asp:Panel>

    <asp:Panel ID="pnlNormalTime" runat="server">
        <h2>Normal time target</h2>
        <p>
            <asp:Label ID="lblNormalTime" runat="server" CssClass="error" />
        </p>
        <asp:GridView ID="gvTargetHourCategoryNormalEdit" runat="server" AutoGenerateColumns="false" DataKeyNames="ShiftScheduleID,TimeCategoryID"
            OnRowDataBound="gvTargetHourCategoryNormalEdit_RowDataBound" OnRowEditing="gvTargetHourCategoryNormalEdit_RowEditing"
            OnRowUpdating="gvTargetHourCategoryNormalEdit_RowUpdating" OnRowCancelingEdit="gvTargetHourCategoryNormalEdit_RowCancelEditing">
            <Columns>
                <asp:TemplateField HeaderText="Shift">
                    <ItemTemplate>
                        <asp:Label ID="lblShiftTime" runat="server" Text='<%# Eval("ShiftTime") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Normal hours">
                    <ItemTemplate>
                        <asp:Label ID="lblNormalHours" runat="server" Text='<%# Eval("TargetHours") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:TextBox ID="txtNormalHours" runat="server" MaxLength="5" Width="60" />
                        <ajaxToolkit:MaskedEditExtender ID="meeTargetHours" runat="server" TargetControlID="txtNormalHours" />
                        <asp:RequiredFieldValidator ID="rfvNormalHours" runat="server" ControlToValidate="txtNormalHours"
                            ErrorMessage="Enter the normal hours." Display="Dynamic" ValidationGroup="vgNormalTime" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Category">
                    <ItemTemplate>
                        <asp:Label ID="lblTimeCategoryCode" runat="server" Text='<%# Eval("TimeCategoryCode") %>' />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:DropDownList ID="drpTimeCategory" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvTimeCategory" runat="server" ControlToValidate="drpTimeCategory"
                            InitialValue="" ErrorMessage="Please select category" Display="Dynamic" ValidationGroup="vgNormalTime" />
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Edit">
                    <ItemTemplate>
                        <asp:ImageButton ID="ibEdit" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit"
                            ToolTip="Edit" CommandName="Edit" CausesValidation="false" />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:ImageButton ID="ibUpdate" runat="server" ImageUrl="~/images/blank.png" AlternateText="Save"
                            ToolTip="Save" CommandName="Update" ValidationGroup="vgNormalTime" />
                        <asp:ImageButton ID="ibCancel" runat="server" ImageUrl="~/images/blank.png" AlternateText="Cancel"
                            ToolTip="Cancel" CommandName="Cancel" CausesValidation="false" />
                    </EditItemTemplate>
                </asp:TemplateField>
            </Columns>
            <EmptyDataTemplate>
                <asp:Label ID="lblNoNormalTime" runat="server" Text="No normal time target." />
            </EmptyDataTemplate>
        </asp:GridView>
        <asp:Button ID="btnFinishNormalTimeEdit" runat="server" Text="Finish" CausesValidation="false" OnClick="btnFinishNormalTimeEdit_Click" />
    </asp:Panel>
</asp:Content>
