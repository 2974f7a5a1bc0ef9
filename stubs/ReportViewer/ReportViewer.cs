// STAND-IN for ReportViewer's Microsoft.Reporting.WebForms (the library can't be had here), written
// for this project; it is not the real library. The report viewer control of the report pages.
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public class ReportViewer : WebControl
    {
    }
}
