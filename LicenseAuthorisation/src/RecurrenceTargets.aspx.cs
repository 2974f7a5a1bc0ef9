/*
 * Drives a recurrence-pattern form. On the first request it fills the weekday lists, month lists
 * and week-ordinal lists. After that, radio-button handlers show the panel for the chosen daily,
 * weekly or monthly pattern. Within each pattern they switch between its alternative inputs,
 * enabling the controls and validators of the chosen alternative and disabling the other's.
 * Validation then only applies to the fields the user is actually filling in.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class RecurrenceTargets : System.Web.UI.Page
{
    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Binding only on the first load matters because the helpers insert into whatever
            // items already exist, so rebinding on a postback would add duplicates.
            BindWeekDays(chkWeekDays);
            BindWeekDays(ddlTheYearlyDayOfWeek);
            BindWeekDays(ddlTheMonthlyDayOfWeek);
            BindMonthsOfYear(ddlTheYearlyMonth);
            BindMonthsOfYear(ddlEveryYearlyMonth);
            BindWeekNumber(ddlTheYearlyWeekNumber);
            BindWeekNumber(ddlTheMonthlyWeekNumber);
        }
    }

    #endregion

    #region Other Events

    /// <summary>
    /// Shared by the pattern radio buttons; the panel choice is recomputed from their Checked
    /// states.
    /// </summary>
    protected void rbRecurrencePattern_OnCheckedChanged(Object sender, EventArgs e)
    {
        ShowRecurrencePatternPanel();
    }
    protected void rbMonthlyDay_OnCheckedChanged(Object sender, EventArgs e)
    {
        MonthlyGroupSetControls(false);
    }
    protected void rbMonthlyThe_OnCheckedChanged(Object sender, EventArgs e)
    {
        MonthlyGroupSetControls(true);
    }

    protected void rbDailyEvery_OnCheckedChanged(Object sender, EventArgs e)
    {
        DailyGroupSetControls(true);
    }
    protected void rbDailyEveryWeekDay_OnCheckedChanged(Object sender, EventArgs e)
    {
        DailyGroupSetControls(false);
    }

    protected void rbEveryYearly_OnCheckedChanged(Object sender, EventArgs e)
    {
        YearlyGroupSetControls(false);
    }
    protected void rbTheYearly_OnCheckedChanged(Object sender, EventArgs e)
    {
        YearlyGroupSetControls(true);
    }
    protected void rbSchedulerNoEndDate_OnCheckedChanged(Object sender, EventArgs e)
    {
        EndDateGroupSetControls();
    }

    protected void rbSchedulerEndAfterOccurrence_OnCheckedChanged(Object sender, EventArgs e)
    {
        EndDateGroupSetControls();
    }

    protected void rbSchedulerEndDate_OnCheckedChanged(Object sender, EventArgs e)
    {
        EndDateGroupSetControls();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Values 0 to 6 follow DayOfWeek numbering and the text is the enum name, so 0 is "Sunday" and
    /// 1 is "Monday". Inserting at i equals appending only while the list starts empty.
    /// </summary>
    private void BindWeekDays(DropDownList ddl)
    {
        for (int i = 0; i < 7; i++)
        {
            ddl.Items.Insert(i, new ListItem(Convert.ToString(((DayOfWeek)i)), Convert.ToString(i)));
        }
    }

    /// <summary>
    /// Same day numbering and text as the drop-down overload, applied to a check box list.
    /// </summary>
    private void BindWeekDays(CheckBoxList chkList)
    {
        for (int i = 0; i < 7; i++)
        {
            chkList.Items.Insert(i, new ListItem(Convert.ToString(((DayOfWeek)i)), Convert.ToString(i)));
        }
    }

    private void BindMonthsOfYear(DropDownList ddl)
    {
        for (int i = 0; i < 12; i++)
        {
            // The month name comes from formatting the first day of month i+1 with "MMMM" in the
            // current culture. The value is 1-based, so i = 0 gives "January" with value "1" under
            // an English culture.
            ddl.Items.Insert(i, new ListItem(new DateTime(1900, (i + 1), 1).ToString("MMMM"), Convert.ToString(i + 1)));
        }
    }

    /// <summary>
    /// Builds a five-row table of week ordinals and binds it. Each row's value is its position plus
    /// one, so First is 1 and Last is 5.
    /// </summary>
    private void BindWeekNumber(DropDownList ddl)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("WeekNumberText", typeof(string));
        dt.Columns.Add("WeekNumberValue", typeof(int));

        int kRows = 0;

        DataRow dr = dt.NewRow();
        dr["WeekNumberText"] = "First";
        dr["WeekNumberValue"] = kRows + 1;
        // The post-increment inserts the row at the current kRows and then advances it, keeping
        // the insert position and the next value in step.
        dt.Rows.InsertAt(dr, kRows++);
        dr = null;

        dr = dt.NewRow();
        dr["WeekNumberText"] = "Second";
        dr["WeekNumberValue"] = kRows + 1;
        dt.Rows.InsertAt(dr, kRows++);
        dr = null;

        dr = dt.NewRow();
        dr["WeekNumberText"] = "Third";
        dr["WeekNumberValue"] = kRows + 1;
        dt.Rows.InsertAt(dr, kRows++);
        dr = null;

        dr = dt.NewRow();
        dr["WeekNumberText"] = "Forth";
        dr["WeekNumberValue"] = kRows + 1;
        dt.Rows.InsertAt(dr, kRows++);
        dr = null;

        dr = dt.NewRow();
        dr["WeekNumberText"] = "Last";
        dr["WeekNumberValue"] = kRows + 1;
        dt.Rows.InsertAt(dr, kRows++);

        ddl.DataSource = dt;
        ddl.DataValueField = "WeekNumberValue";
        ddl.DataTextField = "WeekNumberText";
        ddl.DataBind();

        clsCommon.DisposeOf(dt);
    }

    /// <summary>
    /// The later checks also set pnlDaily.Visible to false, so the daily panel stays visible only
    /// when Daily is the selected pattern. The yearly panel is hidden whichever pattern is chosen.
    /// </summary>
    private void ShowRecurrencePatternPanel()
    {
        if (rbDailyGroup.Checked == true)
        {
            pnlDaily.Visible = true;
            // Selecting Daily starts in every-weekday mode, with the every-N-days box and its
            // validator off.
            DailyGroupSetControls(false);
        }
        else
        {
            pnlDaily.Visible = false;
        }
        if (rbWeeklyGroup.Checked == true)
        {
            pnlDaily.Visible = false;
            pnlWeekly.Visible = true;
            // Choosing Weekly resets the recurrence interval to 1 each time.
            txtWeekRecur.Text = "1";
        }
        else
        {
            pnlWeekly.Visible = false;
        }
        if (rbMontlyGroup.Checked == true)
        {
            pnlDaily.Visible = false;
            pnlMonthly.Visible = true;
            // Choosing Monthly starts in the "The Nth weekday" mode.
            MonthlyGroupSetControls(true);
        }
        else
        {
            pnlMonthly.Visible = false;
        }

        pnlYearly.Visible = false;
    }


    private void EndDateGroupSetControls()
    {
    }

    /// <summary>
    /// The text box and its required validator are toggled together, so a disabled box is never
    /// required.
    /// </summary>
    private void DailyGroupSetControls(bool IsEnable)
    {
        if (IsEnable == true)
        {
            txtDailyEvery.Enabled = true;
            rfvDailyEvery.Enabled = true;
        }
        else
        {
            txtDailyEvery.Enabled = false;
            rfvDailyEvery.Enabled = false;
        }
    }

    /// <summary>
    /// true selects the "The Nth weekday of every N months" inputs; false selects the "day D of
    /// every N months" inputs. Each branch disables the other mode's inputs and validators, so only
    /// one mode is validated.
    /// </summary>
    private void MonthlyGroupSetControls(bool IsEnable)
    {
        if (IsEnable == true)
        {
            txtMonthDay.Enabled = false;
            rfvMonthDay.Enabled = false;
            revMonthDay.Enabled = false;
            txtMonthDayRecur.Enabled = false;

            rfvMonthDayRecur.Enabled = false;
            revMonthDayRecur.Enabled = false;

            ddlTheMonthlyWeekNumber.Enabled = true;
            ddlTheMonthlyDayOfWeek.Enabled = true;
            txtTheMonthlyRecur.Enabled = true;
            rfvTheMonthlyRecur.Enabled = true;
            revTheMonthlyRecur.Enabled = true;
        }
        else
        {
            txtMonthDay.Enabled = true;
            rfvMonthDay.Enabled = true;
            revMonthDay.Enabled = true;
            txtMonthDayRecur.Enabled = true;

            rfvMonthDayRecur.Enabled = true;
            revMonthDayRecur.Enabled = true;

            ddlTheMonthlyWeekNumber.Enabled = false;
            ddlTheMonthlyDayOfWeek.Enabled = false;
            txtTheMonthlyRecur.Enabled = false;
            rfvTheMonthlyRecur.Enabled = false;
            revTheMonthlyRecur.Enabled = false;
        }
    }

    /// <summary>
    /// true selects the week-number, weekday and month drop-downs; false selects the month and day
    /// entry with its validators. The drop-down side has no validators to toggle.
    /// </summary>
    private void YearlyGroupSetControls(bool IsEnable)
    {
        if (IsEnable == true)
        {
            ddlEveryYearlyMonth.Enabled = false;
            txtEveryYearlyDay.Enabled = false;
            rfvEveryYearlyRecur.Enabled = false;
            revEveryYearlyRecur.Enabled = false;

            ddlTheYearlyWeekNumber.Enabled = true;
            ddlTheYearlyDayOfWeek.Enabled = true;
            ddlTheYearlyMonth.Enabled = true;
        }
        else
        {
            ddlEveryYearlyMonth.Enabled = true;
            txtEveryYearlyDay.Enabled = true;
            rfvEveryYearlyRecur.Enabled = true;
            revEveryYearlyRecur.Enabled = true;

            ddlTheYearlyWeekNumber.Enabled = false;
            ddlTheYearlyDayOfWeek.Enabled = false;
            ddlTheYearlyMonth.Enabled = false;
        }
    }

    #endregion
}
