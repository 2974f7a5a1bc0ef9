// STAND-IN for AjaxControlToolkit's CalendarExtender (the library can't be had here), written for this
// project; it is not the real library. There is no pop-up calendar: the date is typed into the target
// text box. Setting SelectedDate (in code, or in markup on the first request) writes the date into the
// target text box in Format (default "d") when the page is rendered.
using System;
using System.Globalization;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : ExtenderControlBase
    {
        // Set in code during this request, or set in markup (before view state is tracked).
        private bool selectedDateSetInCode;
        private bool selectedDateSetInMarkup;

        public string Format
        {
            get { return (string)ViewState["Format"] ?? "d"; }
            set { ViewState["Format"] = value; }
        }

        public DateTime? SelectedDate
        {
            get { return (DateTime?)ViewState["SelectedDate"]; }
            set
            {
                ViewState["SelectedDate"] = value;
                if (IsTrackingViewState)
                {
                    selectedDateSetInCode = true;
                }
                else
                {
                    selectedDateSetInMarkup = true;
                }
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ITextControl target = TargetControl as ITextControl;
            bool fill = selectedDateSetInCode || (selectedDateSetInMarkup && !Page.IsPostBack);
            if (Enabled && fill && target != null)
            {
                DateTime? date = SelectedDate;
                target.Text = date.HasValue ? date.Value.ToString(Format, CultureInfo.CurrentCulture) : string.Empty;
            }
        }
    }
}
