// STAND-IN for AjaxControlToolkit's CalendarExtender (the library can't be had here), written for this
// project; it is not the real library. There is no pop-up calendar: a small link next to the target
// text box asks for the date in Format (the box may be read-only), and SelectedDate fills an empty box.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : ExtenderControlBase
    {
        public string Format { get; set; }

        public DateTime? SelectedDate { get; set; }

        private TextBox Target
        {
            get { return NamingContainer.FindControl(TargetControlID) as TextBox; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (SelectedDate.HasValue && Target != null && Target.Text.Length == 0)
            {
                Target.Text = SelectedDate.Value.ToString(string.IsNullOrEmpty(Format) ? "d" : Format);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (Enabled && Target != null)
            {
                writer.Write("<a href=\"#\" onclick=\"var t=document.getElementById('" + Target.ClientID + "');var v=prompt('Date (" + Format
                    + ")',t.value);if(v!=null){t.value=v;}return false;\">[date]</a>");
            }
        }
    }
}
