// STAND-IN for AjaxControlToolkit's ExtenderControlBase (the library can't be had here), written for
// this project; it is not the real library. The common base of the extenders: a control that names a
// target control (TargetControlID) and renders nothing. There is no client script.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public abstract class ExtenderControlBase : Control
    {
        public string TargetControlID { get; set; }

        public bool Enabled { get; set; } = true;

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
