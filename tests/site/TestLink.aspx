<%@ Page Language="C#" %>
<%-- Test-only page, copied into the scratch copy of the site by ./run.sh test and never into site/:
     opens the page "to" with the query values "data" encoded as the application's own links encode them. --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Redirect(Request.QueryString["to"] + "?Data=" + clsQueryString.QueryStringEncode(Request.QueryString["data"]));
    }
</script>
