<%@ Page Language="C#" Inherits="Common_Loading" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Loading</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>Loading, please wait...</div>
    </form>
</body>
</html>
