<%@ Page Language="C#" Inherits="Common_clockingdatasymbol" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Clocking data symbols</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <h2>Clocking data symbols</h2>
        <asp:GridView ID="gvClockingDataSymbolList" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="Symbol" HeaderText="Symbol" />
                <asp:BoundField DataField="StatusName" HeaderText="Status" />
                <asp:BoundField DataField="Description" HeaderText="Description" />
            </Columns>
            <EmptyDataTemplate>No records found.</EmptyDataTemplate>
        </asp:GridView>
    </div>
    </form>
</body>
</html>
