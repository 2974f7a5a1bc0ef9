using System;

/// <summary>The employee pager of the clocking data views: the list pager, raising its change with EmployeePagerCommandEventArgs.</summary>
public class EmployeePagerCommandEventArgs : PagerCommandEventArgs
{
    public delegate void EmployeePagerCommandEventHandler(object sender, EmployeePagerCommandEventArgs e);
}

public partial class UserControl_ucEmployeePager : UserControl_ucPager
{
    /// <summary>Raised after a link has changed CurrentPageNumber.</summary>
    public new event EmployeePagerCommandEventArgs.EmployeePagerCommandEventHandler OnPageIndexChange;

    protected override void OnInit(EventArgs e)
    {
        base.OnPageIndexChange += delegate
        {
            if (OnPageIndexChange != null)
            {
                OnPageIndexChange(this, new EmployeePagerCommandEventArgs());
            }
        };
        base.OnInit(e);
    }
}
