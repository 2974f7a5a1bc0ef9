<%@ Control Language="C#" Inherits="UserControl_ucEmployeePager" %>
<div class="pager">
    <asp:LinkButton ID="lnkFirst" runat="server" Text="&laquo;&laquo;" ToolTip="First" CommandName="First" CausesValidation="false" OnCommand="lnkPage_Command" />
    <asp:LinkButton ID="lnkPrevious" runat="server" Text="&laquo;" ToolTip="Previous" CommandName="Previous" CausesValidation="false" OnCommand="lnkPage_Command" />
    <asp:Label ID="lblPageInfo" runat="server" Text="Page 1 of 1" />
    <asp:LinkButton ID="lnkNext" runat="server" Text="&raquo;" ToolTip="Next" CommandName="Next" CausesValidation="false" OnCommand="lnkPage_Command" />
    <asp:LinkButton ID="lnkLast" runat="server" Text="&raquo;&raquo;" ToolTip="Last" CommandName="Last" CausesValidation="false" OnCommand="lnkPage_Command" />
</div>
