<%@ Page Language="C#" Inherits="Common_clockingdatakeyinfo" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Clocking data key</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <h2>Clocking data key</h2>
        <table>
            <tr>
                <th>Shown as</th>
                <th>Meaning</th>
            </tr>
            <tr>
                <td>A time on a coloured background</td>
                <td>A flagged clocking; the tool tip names its status.</td>
            </tr>
            <tr>
                <td>A symbol next to a time</td>
                <td>The clocking's status; the clocking data symbols page lists each symbol.</td>
            </tr>
            <tr>
                <td>A changed mark next to a time</td>
                <td>The clocking was added or amended by hand.</td>
            </tr>
            <tr>
                <td>A time shown as a link</td>
                <td>The clocking has a location; click it to see where it was made.</td>
            </tr>
            <tr>
                <td>An empty cell</td>
                <td>No clocking was recorded.</td>
            </tr>
        </table>
    </div>
    </form>
</body>
</html>
