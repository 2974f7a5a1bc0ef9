<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_AbsenceCode" Title="Absence Code" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // Called by the start-up script of Page_Load on every render and by the booking option list:
        // the booking hours row shows only for "Use Hours For booking" (AbsenceBookingOption 2),
        // the only option for which the code saves the hours.
        function OnddlAbsenceBookOptionChange() {
            var ddl = document.getElementById('<%= ddlAbsenceBookOption.ClientID %>');
            var row = document.getElementById('trBookingHours');
            if (ddl && row) {
                row.style.display = ddl.value == '2' ? '' : 'none';
            }
        }
        // Shows the typed colour (hex, with or without "#") in the sample box.
        function ShowColourSample() {
            var txt = document.getElementById('<%= txtDisplauColourPicker.ClientID %>');
            var value = txt ? txt.value.replace(/#/g, '') : '';
            document.getElementById('spnColourSample').style.backgroundColor =
                /^[0-9a-fA-F]{6}$/.test(value) ? '#' + value : 'transparent';
        }
    </script>
    <h2>Absence code</h2>
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
    </p>
    <table>
        <tr>
            <td><asp:Label ID="lblAbsenceCode" runat="server" AssociatedControlID="txtAbsenceCode" Text="Absence code" /></td>
            <td>
                <asp:TextBox ID="txtAbsenceCode" runat="server" MaxLength="50" />
                <asp:RequiredFieldValidator ID="rfvAbsenceCode" runat="server" ControlToValidate="txtAbsenceCode"
                    ErrorMessage="Enter the absence code." Display="Dynamic" ValidationGroup="vgAbsenceCode" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblDescription" runat="server" AssociatedControlID="txtDescription" Text="Description" /></td>
            <td><asp:TextBox ID="txtDescription" runat="server" MaxLength="500" Width="300" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblTimeCategory" runat="server" AssociatedControlID="ddlTimeCategory" Text="Category" /></td>
            <%-- Filled by the code: "Select Category" (empty value), then CategoryName / TimeCategoryID. --%>
            <td><asp:DropDownList ID="ddlTimeCategory" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblAbsenceBookOption" runat="server" AssociatedControlID="ddlAbsenceBookOption" Text="Booking option" /></td>
            <%-- Filled by the code with the clsEnum.AbsenceBookingOption values (1 and 2). --%>
            <td><asp:DropDownList ID="ddlAbsenceBookOption" runat="server" onchange="OnddlAbsenceBookOptionChange();" /></td>
        </tr>
        <tr id="trBookingHours">
            <td><asp:Label ID="lblBookingHours" runat="server" AssociatedControlID="txtBookingHours" Text="Booking hours" /></td>
            <td>
                <asp:TextBox ID="txtBookingHours" runat="server" MaxLength="6" Width="60" />
                <ajaxToolkit:MaskedEditExtender ID="meeBookingHours" runat="server" TargetControlID="txtBookingHours" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblReduce_E_H_S_DayUnit" runat="server" AssociatedControlID="ddlReduce_E_H_S_DayUnit" Text="Reduces" /></td>
            <%-- Filled by the code with the clsEnum.Reduce_E_H_S_DayUnit values (1, 2 and 3). --%>
            <td><asp:DropDownList ID="ddlReduce_E_H_S_DayUnit" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblDisplayColour" runat="server" AssociatedControlID="txtDisplauColourPicker" Text="Display colour (hex, e.g. ff0000)" /></td>
            <td>
                <asp:TextBox ID="txtDisplauColourPicker" runat="server" MaxLength="7" Width="70" onkeyup="ShowColourSample();" onchange="ShowColourSample();" />
                <span id="spnColourSample" style="display: inline-block; width: 30px; height: 14px; border: 1px solid #999">&nbsp;</span>
                <ajaxToolkit:ColorPickerExtender ID="cpDisplayColourPicker" runat="server" TargetControlID="txtDisplauColourPicker" />
                <asp:RegularExpressionValidator ID="revDisplayColour" runat="server" ControlToValidate="txtDisplauColourPicker"
                    ValidationExpression="#?[0-9a-fA-F]{6}" ErrorMessage="Enter the colour as six hex digits." Display="Dynamic"
                    ValidationGroup="vgAbsenceCode" />
                <script type="text/javascript">ShowColourSample();</script>
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblAllowLeaveType" runat="server" AssociatedControlID="chkAllowLeaveType" Text="Allow in leave requests" /></td>
            <td><asp:CheckBox ID="chkAllowLeaveType" runat="server" /></td>
        </tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="Save" ValidationGroup="vgAbsenceCode" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
</asp:Content>
