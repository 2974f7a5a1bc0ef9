<%@ Control Language="C#" Inherits="UserControl_ucMessage" %>
<div class="message">
    <asp:Label ID="lblErrorMessage" runat="server" />
</div>
