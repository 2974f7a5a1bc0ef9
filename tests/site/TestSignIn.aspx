<%@ Page Language="C#" %>
<%-- Test-only page, copied into the scratch copy of the site by ./run.sh test and never into site/:
     signs in through the real AdminClass.ValidateLogin, the sign-in that follows the licence step. --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        AdminClass objAdmin = new AdminClass();
        if (objAdmin.ValidateLogin(Request.QueryString["user"], Request.QueryString["password"], "", false))
        {
            Response.Redirect("Admin/Company.aspx");
        }
        Response.Write(objAdmin.ValidationMessage);
    }
</script>
