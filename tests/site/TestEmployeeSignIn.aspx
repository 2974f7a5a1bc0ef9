<%@ Page Language="C#" %>
<%-- Test-only page, copied into the scratch copy of the site by ./run.sh test and never into site/:
     signs an employee in through the real AdminClass.ValidateEmployeeLogin, the step after the licence check. --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        AdminClass objAdmin = new AdminClass();
        if (objAdmin.ValidateEmployeeLogin(Request.QueryString["code"], Request.QueryString["password"]))
        {
            Response.Redirect("EmployeeInformation.aspx");
        }
        Response.Write(objAdmin.ValidationMessage);
    }
</script>
