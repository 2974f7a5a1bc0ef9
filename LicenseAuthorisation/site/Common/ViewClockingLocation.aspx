<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Common_ViewClockingLocation" Title="Clocking Location" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened in a frame by the timesheet (UserControl ucViewAmendData, its ViewEmployeeLocation) with
         Data = encoded "ActualClockingID=<id>". The map is a link built from the latitude and longitude
         that the code puts in hfLocationLat / hfLocationLong (a decimal comma is written as a point). --%>
    <h2>Clocking location</h2>
    <asp:HiddenField ID="hfLocationLat" runat="server" />
    <asp:HiddenField ID="hfLocationLong" runat="server" />
    <table>
        <tr>
            <td>Employee code</td>
            <td><asp:Label ID="lblEmployeeCode" runat="server" /></td>
        </tr>
        <tr>
            <td>Employee name</td>
            <td><asp:Label ID="lblEmployeeName" runat="server" /></td>
        </tr>
        <tr>
            <td>Date</td>
            <td><asp:Label ID="lblClockingDate" runat="server" /></td>
        </tr>
        <tr>
            <td>Day</td>
            <td><asp:Label ID="lblClockingDay" runat="server" /></td>
        </tr>
        <tr>
            <td>Time</td>
            <td><asp:Label ID="lblClockingTime" runat="server" /></td>
        </tr>
    </table>
<% string lat = hfLocationLat.Value.Replace(',', '.'), lon = hfLocationLong.Value.Replace(',', '.'); %>
<% if (lat != "" && lon != "") { %>
    <p>
        Latitude <span id="spnLatitude"><%= HttpUtility.HtmlEncode(lat) %></span>,
        longitude <span id="spnLongitude"><%= HttpUtility.HtmlEncode(lon) %></span>:
        <a id="lnkMap" target="_blank" href="https://www.openstreetmap.org/?mlat=<%= HttpUtility.UrlEncode(lat) %>&amp;mlon=<%= HttpUtility.UrlEncode(lon) %>#map=17/<%= HttpUtility.UrlEncode(lat) %>/<%= HttpUtility.UrlEncode(lon) %>">show on the map</a>
    </p>
<% } else { %>
    <p>No location was recorded for this clocking.</p>
<% } %>
</asp:Content>
