<%@ Page Language="C#" Inherits="WhoseIn" %>
<%@ Register Src="~/UserControl/ucWhoIsClockedIn.ascx" TagPrefix="uc" TagName="ucWhoIsClockedIn" %>
<!DOCTYPE html>
<html>
<%-- A page of its own (no master): its designer declares Head1, form1 and ScriptManager1 itself.
     The code sends users without the licence's "view who's in" flag to ~/default.aspx. --%>
<head id="Head1" runat="server">
    <title>Who's In</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <div id="header">
        <h1>Time and Attendance</h1>
        <asp:HyperLink ID="lnkHome" runat="server" NavigateUrl="~/Admin/Default.aspx" Text="Home" />
    </div>
    <div id="content">
        <h2>Who's in</h2>
        <uc:ucWhoIsClockedIn ID="ucWhoIsClockedIn2" runat="server" />
    </div>
    <div id="footer">
        <asp:Label ID="lblSupportInfo" runat="server" />
        <br />
        <asp:Literal ID="lblVersionNo" runat="server" />
        <br />
        <asp:Label ID="lblCurrentYear" runat="server" />
    </div>
    </form>
</body>
</html>
