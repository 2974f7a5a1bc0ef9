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
