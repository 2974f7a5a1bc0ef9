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
