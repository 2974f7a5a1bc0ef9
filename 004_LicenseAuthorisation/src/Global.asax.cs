using System;
using System.Web;

namespace ASP
{
    /// <summary>
    /// The application class; site/Global.asax inherits it, and pages cast
    /// Context.ApplicationInstance to it.
    /// </summary>
    public class global_asax : HttpApplication
    {
    }
}
