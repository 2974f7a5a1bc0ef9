using System;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The list pager shared by the grids: "Page X of Y" with first, previous, next and last links.
/// The host sets PageSize, CurrentPageNumber and TotalRecordsCount, and rebinds its grid when
/// OnPageIndexChange is raised; by then CurrentPageNumber already holds the new page.
/// </summary>
public partial class UserControl_ucPager : System.Web.UI.UserControl
{
    /// <summary>Raised after a link has changed CurrentPageNumber.</summary>
    public event PagerCommandEventArgs.PageSelectorCommandEventHandler OnPageIndexChange;

    /// <summary>The page shown, counted from 1.</summary>
    public int CurrentPageNumber
    {
        get { return ViewState["CurrentPageNumber"] == null ? 1 : (int)ViewState["CurrentPageNumber"]; }
        set { ViewState["CurrentPageNumber"] = value < 1 ? 1 : value; }
    }

    /// <summary>Rows on a page; 10 unless the host sets it.</summary>
    public int PageSize
    {
        get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
        set { ViewState["PageSize"] = value < 1 ? 10 : value; }
    }

    /// <summary>Rows in the whole list; setting it redraws the pager.</summary>
    public int TotalRecordsCount
    {
        get { return ViewState["TotalRecordsCount"] == null ? 0 : (int)ViewState["TotalRecordsCount"]; }
        set
        {
            ViewState["TotalRecordsCount"] = value < 0 ? 0 : value;
            ShowPager();
        }
    }

    /// <summary>Pages in the list, at least 1.</summary>
    public int TotalPages
    {
        get { return Math.Max(1, (TotalRecordsCount + PageSize - 1) / PageSize); }
    }

    protected void lnkPage_Command(object sender, CommandEventArgs e)
    {
        int page = CurrentPageNumber;
        switch (e.CommandName)
        {
            case "First": page = 1; break;
            case "Previous": page = page - 1; break;
            case "Next": page = page + 1; break;
            case "Last": page = TotalPages; break;
        }
        CurrentPageNumber = Math.Max(1, Math.Min(page, TotalPages));
        ShowPager();
        if (OnPageIndexChange != null)
        {
            OnPageIndexChange(this, new PagerCommandEventArgs());
        }
    }

    /// <summary>Redrawn once more before rendering, in case the host changed the page afterwards.</summary>
    protected override void OnPreRender(EventArgs e)
    {
        ShowPager();
        base.OnPreRender(e);
    }

    private void ShowPager()
    {
        if (lblPageInfo == null)
        {
            return;
        }
        int current = CurrentPageNumber;
        int total = TotalPages;
        lblPageInfo.Text = "Page " + current + " of " + total;
        lnkFirst.Enabled = lnkPrevious.Enabled = current > 1;
        lnkNext.Enabled = lnkLast.Enabled = current < total;
    }
}
