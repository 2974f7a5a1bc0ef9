<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Admin_CopyPasteAndApplyPatternPopUp" Title="Paste or Apply Pattern" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened in a frame by the shift planner with Data = encoded "IsAppliedPattern=..&NEID=<employee>&FDT=<apply from date>
         [&CPD=<copied start>,<copied end>,<copied from employee>]". Cancel and a successful Finish call
         window.parent.Refresh(), which the opener defines. The overtime / normal time targets of each shift are
         entered in NormalTimeOverTimePopUp.aspx, shown in the frame below; its Finish calls CloseOverTimePopUp()
         or CloseNormalTimePopUp() here, which close the frame and post back to show the targets it kept in
         Session["dtOvertimeTarget"] / Session["dtExpectedNormalCategory"]. --%>
    <script type="text/javascript">
        // Opens or closes the child row of a shift; the hidden field keeps the state ("1" open) for the postbacks.
        function ShowHideChildGrid(openId, closeId, rowId, stateId) {
            var state = document.getElementById(stateId);
            var open = state.value != '1';
            document.getElementById(rowId).style.display = open ? '' : 'none';
            document.getElementById(openId).style.display = open ? 'none' : '';
            document.getElementById(closeId).style.display = open ? '' : 'none';
            state.value = open ? '1' : '0';
            return false;
        }
        // The targets popup of one shift (data is already encoded by the code).
        function OpenOverTimePopUp(data, width, height) {
            var frame = document.getElementById('ifrOverTimePopUp');
            frame.width = width;
            frame.height = height;
            frame.src = 'NormalTimeOverTimePopUp.aspx?Data=' + data;
            document.getElementById('divOverTimePopUp').style.display = 'block';
            return false;
        }
        function HideOverTimePopUp() {
            document.getElementById('divOverTimePopUp').style.display = 'none';
            document.getElementById('ifrOverTimePopUp').src = 'about:blank';
        }
        // Posts back through the hidden link inside the given span.
        function PostBackHiddenLink(spanId) {
            document.getElementById(spanId).getElementsByTagName('a')[0].click();
        }
        // Called by NormalTimeOverTimePopUp.aspx (window.parent) once its targets are kept.
        function CloseOverTimePopUp() {
            HideOverTimePopUp();
            PostBackHiddenLink('spnCloseOverTimeWindow');
        }
        function CloseNormalTimePopUp() {
            HideOverTimePopUp();
            PostBackHiddenLink('spnCloseNormalTimeWindow');
        }
        // Registered by btnFinishNormalTimeEdit_Click after it has bound the normal time grid again.
        function UpdateNormalTimeGrid() {
            HideOverTimePopUp();
        }
    </script>
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
    </p>
    <span id="spnCloseOverTimeWindow" style="display: none">
        <asp:LinkButton ID="lnkCloseOverTimeWindow" runat="server" Text="Refresh" CausesValidation="false" OnClick="lnkCloseOverTimeWindow_Click" />
    </span>
    <span id="spnCloseNormalTimeWindow" style="display: none">
        <asp:LinkButton ID="lnkCloseNormalTimeWindiow" runat="server" Text="Refresh" CausesValidation="false" OnClick="lnkCloseNormalTimeWindiow_Click" />
    </span>
    <div id="divOverTimePopUp" style="display: none">
        <iframe id="ifrOverTimePopUp" src="about:blank" width="700" height="500" frameborder="0"></iframe>
        <br />
        <a href="#" onclick="CloseOverTimePopUp(); return false;">Close</a>
    </div>

    <%-- The code selects the tabs by index (1 overtime targets, 2 normal time): keep this order. --%>
    <ajaxToolkit:TabContainer ID="tbCopyPasteApplyPattern" runat="server">
        <ajaxToolkit:TabPanel ID="tpPattern" runat="server" HeaderText="Pattern">
            <ContentTemplate>
                <asp:Panel ID="pnlApplyPattern" runat="server">
                    <table>
                        <tr>
                            <td>Apply from</td>
                            <td><asp:Label ID="lblStartDate" runat="server" /></td>
                        </tr>
                        <tr>
                            <td><asp:Label ID="lblPatternList" runat="server" AssociatedControlID="ddlPatternList" Text="Pattern" /></td>
                            <td>
                                <asp:DropDownList ID="ddlPatternList" runat="server" />
                                <asp:RequiredFieldValidator ID="rfvPatternList" runat="server" ControlToValidate="ddlPatternList"
                                    InitialValue="" ErrorMessage="Select the pattern." Display="Dynamic" ValidationGroup="vgApplyPattern" />
                            </td>
                        </tr>
                        <tr>
                            <td><asp:Label ID="lblEndDate" runat="server" AssociatedControlID="txtEndDate" Text="End date" /></td>
                            <td>
                                <asp:TextBox ID="txtEndDate" runat="server" />
                                <ajaxToolkit:CalendarExtender ID="ceEndDate" runat="server" TargetControlID="txtEndDate" />
                            </td>
                        </tr>
                    </table>
                    <p><asp:Label ID="lblWorkingRuleNote" runat="server" CssClass="message" /></p>
                    <%-- Next (per-shift targets) or Finish, as the working rule's overtime option asks. --%>
                    <asp:Button ID="btnNext1" runat="server" Text="Next" ValidationGroup="vgApplyPattern" OnClick="btnNext1_Click" />
                    <asp:Button ID="btnFinish" runat="server" Text="Finish" ValidationGroup="vgApplyPattern" OnClick="btnFinish_Click" />
                    <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
                </asp:Panel>
            </ContentTemplate>
        </ajaxToolkit:TabPanel>

        <ajaxToolkit:TabPanel ID="tpShiftDetail" runat="server" HeaderText="Overtime targets">
            <ContentTemplate>
                <asp:GridView ID="gvShift" runat="server" AutoGenerateColumns="false" DataKeyNames="ShiftScheduleID,StartTime,EndTime"
                    OnRowDataBound="gvShift_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Shift">
                            <ItemTemplate>
                                <table>
                                    <tr>
                                        <td>
                                            <asp:ImageButton ID="ibOpenChildGrid" runat="server" ImageUrl="~/images/blank.png" AlternateText="Show targets"
                                                ToolTip="Show targets" CausesValidation="false" style="display:none" />
                                            <asp:ImageButton ID="ibClosechildGrid" runat="server" ImageUrl="~/images/blank.png" AlternateText="Hide targets"
                                                ToolTip="Hide targets" CausesValidation="false" />
                                            <asp:HiddenField ID="hdchidlGridState" runat="server" Value="1" />
                                            <asp:Label ID="lblTime" runat="server" />
                                            <asp:ImageButton ID="btnAddNewTarget" runat="server" ImageUrl="~/images/blank.png" AlternateText="Add / edit targets"
                                                ToolTip="Add / edit targets" CausesValidation="false" />
                                        </td>
                                    </tr>
                                    <tr id="ChildGrid" runat="server">
                                        <td>
                                            <asp:GridView ID="gvTargetHourCategory" runat="server" AutoGenerateColumns="false">
                                                <Columns>
                                                    <asp:TemplateField HeaderText="Day">
                                                        <ItemTemplate><%# Eval("DayName") %></ItemTemplate>
                                                    </asp:TemplateField>
                                                    <asp:TemplateField HeaderText="Target hours">
                                                        <ItemTemplate><%# Eval("TargetHours") %></ItemTemplate>
                                                    </asp:TemplateField>
                                                    <asp:TemplateField HeaderText="Category">
                                                        <ItemTemplate><%# Eval("TimeCategoryCode") %></ItemTemplate>
                                                    </asp:TemplateField>
                                                </Columns>
                                                <EmptyDataTemplate>No overtime targets.</EmptyDataTemplate>
                                            </asp:GridView>
                                        </td>
                                    </tr>
                                </table>
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>No shifts.</EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnFinishAll" runat="server" Text="Finish" CausesValidation="false" OnClick="btnFinishAll_Click" />
                <asp:Button ID="btnCancelAll" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancelAll_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>

        <ajaxToolkit:TabPanel ID="tpShiftDetailForNormalTime" runat="server" HeaderText="Normal time">
            <ContentTemplate>
                <p><asp:Label ID="Label1" runat="server" CssClass="error" /></p>
                <asp:GridView ID="gvShiftNormaltime" runat="server" AutoGenerateColumns="false" DataKeyNames="ShiftScheduleID,StartTime,EndTime"
                    OnRowDataBound="gvShiftNormaltime_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Shift">
                            <ItemTemplate>
                                <table>
                                    <tr>
                                        <td>
                                            <asp:ImageButton ID="ibOpenChildGridNormal" runat="server" ImageUrl="~/images/blank.png" AlternateText="Show normal time"
                                                ToolTip="Show normal time" CausesValidation="false" />
                                            <asp:ImageButton ID="ibClosechildGridNormal" runat="server" ImageUrl="~/images/blank.png" AlternateText="Hide normal time"
                                                ToolTip="Hide normal time" CausesValidation="false" style="display:none" />
                                            <asp:HiddenField ID="hdchidlGridStateNormal" runat="server" Value="0" />
                                            <asp:Label ID="lblTime" runat="server" />
                                            <asp:ImageButton ID="btnEditNormalTime" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit normal time"
                                                ToolTip="Edit normal time" CausesValidation="false" />
                                        </td>
                                    </tr>
                                    <tr id="childGridNormal" runat="server">
                                        <td>
                                            <asp:GridView ID="gvTargetHourCategoryNormal" runat="server" AutoGenerateColumns="false">
                                                <Columns>
                                                    <asp:TemplateField HeaderText="Normal hours">
                                                        <ItemTemplate><%# Eval("TargetHours") %></ItemTemplate>
                                                    </asp:TemplateField>
                                                    <asp:TemplateField HeaderText="Category">
                                                        <ItemTemplate><%# Eval("TimeCategoryCode") %></ItemTemplate>
                                                    </asp:TemplateField>
                                                </Columns>
                                                <EmptyDataTemplate>No normal time target.</EmptyDataTemplate>
                                            </asp:GridView>
                                        </td>
                                    </tr>
                                </table>
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>No shifts.</EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnFinishNormalTimeEdit" runat="server" Text="Refresh" CausesValidation="false" OnClick="btnFinishNormalTimeEdit_Click" />
                <asp:Button ID="btnFinishNormaltimeEntry" runat="server" Text="Finish" CausesValidation="false" OnClick="btnFinishNormaltimeEntry_Click" />
                <asp:Button ID="btnCancelNormalTime" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_OnClick" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
</asp:Content>
