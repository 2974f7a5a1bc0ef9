<%@ Control Language="C#" Inherits="User_Controls_UCRegistration" %>
<script type="text/javascript">
    // Shows the div while the check box is ticked and hides it otherwise.
    function OnClick(divId, chkId) {
        var div = document.getElementById(divId);
        var chk = document.getElementById(chkId);
        if (div && chk) {
            div.style.display = chk.checked ? 'block' : 'none';
        }
    }
</script>
<div class="registration">
    <h2>Register this installation</h2>
    <p>
        <asp:Label ID="lblErrMsg" runat="server" CssClass="error" />
    </p>
    <table>
        <tr>
            <td><asp:Label ID="lblCompanyName" runat="server" AssociatedControlID="txtCompanyName" Text="Company name" /></td>
            <td><asp:TextBox ID="txtCompanyName" runat="server" MaxLength="200" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblEmail" runat="server" AssociatedControlID="txtEmail" Text="Email" /></td>
            <td><asp:TextBox ID="txtEmail" runat="server" MaxLength="200" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblKey1" runat="server" AssociatedControlID="txtKey1" Text="Key 1" /></td>
            <td><asp:TextBox ID="txtKey1" runat="server" MaxLength="200" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblKey2" runat="server" AssociatedControlID="txtKey2" Text="Key 2" /></td>
            <td><asp:TextBox ID="txtKey2" runat="server" MaxLength="200" /></td>
        </tr>
    </table>
    <asp:CheckBox ID="chkProxyParameter" runat="server" Text="Connect through a proxy server" />
    <div id="divProxySettings" runat="server" style="display: none">
        <table>
            <tr>
                <td><asp:Label ID="lblProxyServer" runat="server" AssociatedControlID="txtProxyServer" Text="Proxy server" /></td>
                <td><asp:TextBox ID="txtProxyServer" runat="server" MaxLength="200" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblProxyPort" runat="server" AssociatedControlID="txtProxyPort" Text="Port" /></td>
                <td><asp:TextBox ID="txtProxyPort" runat="server" MaxLength="5" /></td>
            </tr>
        </table>
    </div>
    <asp:CheckBox ID="chkProxyRequireAuthenication" runat="server" Text="The proxy server requires authentication" />
    <div id="divProxyAuthenication" runat="server" style="display: none">
        <table>
            <tr>
                <td><asp:Label ID="lblProxyUser" runat="server" AssociatedControlID="txtProxyUser" Text="Proxy user name" /></td>
                <td><asp:TextBox ID="txtProxyUser" runat="server" MaxLength="200" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblProxyPassword" runat="server" AssociatedControlID="txtProxyPassword" Text="Proxy password" /></td>
                <td><asp:TextBox ID="txtProxyPassword" runat="server" TextMode="Password" MaxLength="200" /></td>
            </tr>
        </table>
    </div>
    <p>
        <asp:Button ID="btnGetKey2" runat="server" Text="Get Key 2" CausesValidation="false" OnClick="btnGetKey2_Click" />
        <asp:Button ID="btnReg" runat="server" Text="Register" CausesValidation="false" Visible="false" OnClick="btnReg_Click" />
    </p>
</div>
