/*
 * Code-behind for the Who's In admin page: each load sets the title, sends users without view
 * permission back to the default page and shows the running assembly's four-part version.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;
using DAL;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Reflection;

using Microsoft.Practices.EnterpriseLibrary.Data;

public partial class WhoseIn : AdminBaseClass
{
    
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Page.Title = "Who's In";

        if (!SessionUtility.IsViewWhosIn)
        {
            // Redirect ends the response here, so unauthorised users never reach the version code
            // below.
            Response.Redirect("~/default.aspx");
        }

        System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
        Version myVersion = asm.GetName().Version;
        lblVersionNo.Text = "Version No : " + myVersion.Major.ToString() + "." + myVersion.Minor.ToString() + "." + myVersion.Build.ToString() + "." + myVersion.Revision.ToString();
    }    

    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    
}
