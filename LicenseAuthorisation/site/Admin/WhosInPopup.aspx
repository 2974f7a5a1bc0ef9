<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Admin_WhosInPopup" Title="Who's In - Map" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened from the "View map" link of the who's-in list. The code writes into plc a script that
         sets locationList, one 'lat|long|name|clocking number|dd-MMM-yyy|hh:mm tt' string per row
         of the page shown, and gives each employee link with a location onclick "return ViewLocation('i')". --%>
    <asp:Literal ID="plc" runat="server" />
    <script type="text/javascript">
        // Shows the location of row i of the grid (locationList[i]) with a link to it on a map.
        function ViewLocation(i) {
            if (typeof locationList === 'undefined' || !locationList[i]) {
                return false;
            }
            var parts = locationList[i].split('|');
            var lat = parts[0], lng = parts[1];
            document.getElementById('spnLocationEmployee').textContent = parts[2] + ' (' + parts[3] + ')';
            document.getElementById('spnLocationClocking').textContent = parts[4] + ' ' + parts[5];
            document.getElementById('spnLocationLatLong').textContent = lat + ', ' + lng;
            var link = document.getElementById('lnkLocationMap');
            link.href = 'https://www.openstreetmap.org/?mlat=' + encodeURIComponent(lat) + '&mlon=' + encodeURIComponent(lng)
                + '#map=16/' + encodeURIComponent(lat) + '/' + encodeURIComponent(lng);
            document.getElementById('divLocation').style.display = 'block';
            return false;
        }
    </script>
    <h2>Who's in</h2>
    <div id="divLocation" style="display: none">
        <p>
            Employee: <span id="spnLocationEmployee"></span><br />
            Clocked in: <span id="spnLocationClocking"></span><br />
            Location: <span id="spnLocationLatLong"></span>
            <a id="lnkLocationMap" href="#" target="_blank">Show on map</a>
        </p>
    </div>
    <asp:GridView ID="gvEmployeeList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        DataKeyNames="Location_lat,Location_long" OnSorting="gvEmployeeList_Sorting">
        <Columns>
            <asp:TemplateField HeaderText="Employee name" SortExpression="EmployeeName">
                <ItemTemplate>
                    <asp:LinkButton ID="lnkEmployeeName" runat="server" Text='<%# HttpUtility.HtmlEncode(Convert.ToString(Eval("EmployeeName"))) %>'
                        ToolTip="Show location" CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="ClockingNumber" HeaderText="Clocking number" SortExpression="ClockingNumber" />
            <asp:BoundField DataField="ClockingDateTime" HeaderText="Clocked in at" SortExpression="ClockingDateTime"
                DataFormatString="{0:g}" HtmlEncode="false" />
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No employee is clocked in." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</asp:Content>
