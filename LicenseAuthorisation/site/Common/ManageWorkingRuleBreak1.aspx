<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Common_ManageWorkingRuleBreak1" Title="Working Rule Break" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened in a frame by the working-rule wizard (UserControl/ucWorkingschedule.ascx, step 4) with
         Data = encoded "ID=<WorkingRuleBreakID>&IND=<RowIndex>" (both empty or 0 for a new break).
         It edits the wizard's session set tmpWorkingRuleBreakDetailsTable and, when saved, calls
         window.parent.Refresh(), which the wizard page defines. --%>
    <h2>Break</h2>
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
    </p>
    <table>
        <tr>
            <td><asp:Label ID="lblBreakName" runat="server" AssociatedControlID="txtBreakName" Text="Break name" /></td>
            <td>
                <asp:TextBox ID="txtBreakName" runat="server" MaxLength="100" />
                <asp:RequiredFieldValidator ID="rfvBreakName" runat="server" ControlToValidate="txtBreakName"
                    ErrorMessage="Enter the break name." Display="Dynamic" ValidationGroup="vgBreak" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblIsScheduled" runat="server" AssociatedControlID="chkIsScheduled" Text="Scheduled break" /></td>
            <td><asp:CheckBox ID="chkIsScheduled" runat="server" AutoPostBack="true" OnCheckedChanged="chkIsScheduled_CheckedChanged" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblNoOfBreakHours" runat="server" AssociatedControlID="txtNoOfBreakHours" Text="Break after hours (hh:mm)" /></td>
            <td>
                <asp:TextBox ID="txtNoOfBreakHours" runat="server" MaxLength="5" Width="60" />
                <ajaxToolkit:MaskedEditExtender ID="meeNoOfBreakHours" runat="server" TargetControlID="txtNoOfBreakHours" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblNoOfBreaks" runat="server" AssociatedControlID="drpNoOfBreaks" Text="Number of breaks" /></td>
            <td><asp:DropDownList ID="drpNoOfBreaks" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpNoOfBreaks_SelectedIndexChanged" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblBreakClockingRounding" runat="server" AssociatedControlID="drpBreakClockingRounding" Text="Rounding minutes" /></td>
            <td><asp:DropDownList ID="drpBreakClockingRounding" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblBreakGraceMinutes" runat="server" AssociatedControlID="drpBreakGraceMinutes" Text="Grace minutes" /></td>
            <td><asp:DropDownList ID="drpBreakGraceMinutes" runat="server" /></td>
        </tr>
        <tr>
            <td>Applies on</td>
            <td>
                <asp:CheckBox ID="chkMon" runat="server" Text="Mon" />
                <asp:CheckBox ID="chkTue" runat="server" Text="Tue" />
                <asp:CheckBox ID="chkWed" runat="server" Text="Wed" />
                <asp:CheckBox ID="chkThu" runat="server" Text="Thu" />
                <asp:CheckBox ID="chkFri" runat="server" Text="Fri" />
                <asp:CheckBox ID="chkSat" runat="server" Text="Sat" />
                <asp:CheckBox ID="chkSun" runat="server" Text="Sun" />
            </td>
        </tr>
    </table>
    <%-- One row per break, in the order of the detail table: row i is written back to detail row i. --%>
    <div id="divBreak" runat="server" style="overflow: auto">
        <asp:GridView ID="gvBreaks" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvBreaks_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="Break">
                    <ItemTemplate>
                        <asp:Label ID="lblBreakNo" runat="server" Text='<%# Container.DataItemIndex + 1 %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Duration (minutes)">
                    <ItemTemplate>
                        <asp:DropDownList ID="drpBreakDuration" runat="server" />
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
    <asp:Button ID="btnSubmit" runat="server" Text="Save" ValidationGroup="vgBreak" OnClick="btnSubmit_Click" />
</asp:Content>
