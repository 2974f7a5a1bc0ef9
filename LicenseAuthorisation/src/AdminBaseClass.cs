using System;

/// <summary>
/// Base page of the application's screens: before a page loads, its master (AdminMaster or
/// PopupMaster) sets the signed-in user's rights for the page's menu. Dates are read and shown in
/// the culture of the system settings (SessionUtility.DefaultUICulture).
/// </summary>
public class AdminBaseClass : ControlBase
{
    protected override void InitializeCulture()
    {
        Culture = UICulture = SessionUtility.DefaultUICulture;
        base.InitializeCulture();
    }

    /// <summary>
    /// A writer that does not indent: Mono indents the text it writes after a multi-line text box's
    /// opening tag, so that the box's value would gain tabs on every post.
    /// </summary>
    protected override System.Web.UI.HtmlTextWriter CreateHtmlTextWriter(System.IO.TextWriter tw)
    {
        return new System.Web.UI.HtmlTextWriter(tw, string.Empty);
    }

    /// <summary>
    /// "from|to|days" for a date search: the end date is the start plus the days given (when
    /// daysSetEndDate and a number of days is given), else the days are counted from the two dates;
    /// "" when the start date is not a date.
    /// </summary>
    public static string SetToDateAndDays(string fromDate, string toDate, string days, bool daysSetEndDate)
    {
        DateTime from, to;
        int count;
        if (!DateTime.TryParse(fromDate, out from))
        {
            return "";
        }
        if (daysSetEndDate && int.TryParse(days, out count) && count > 0)
        {
            to = from.AddDays(count - 1);
        }
        else
        {
            to = DateTime.TryParse(toDate, out to) && to >= from ? to : from;
        }
        return from.ToShortDateString() + "|" + to.ToShortDateString() + "|" + ((to - from).Days + 1);
    }

    /// <summary>The Excel exports render grids on their own, outside the page's form.</summary>
    public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
    {
    }

    protected override void OnLoad(EventArgs e)
    {
        IMasterPage master = Master as IMasterPage;
        if (master != null)
        {
            master.SetUserRights();
        }
        base.OnLoad(e);
    }
}
