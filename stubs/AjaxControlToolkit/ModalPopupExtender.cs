// STAND-IN for AjaxControlToolkit's ModalPopupExtender (the library can't be had here), written for
// this project; it is not the real library. Show() and Hide() set whether the PopupControlID control is
// shown; the choice is kept in ViewState across postbacks. While hidden, the popup control is rendered
// with display:none; while shown, it is placed fixed in the middle of the window over a full-window
// background (BackgroundCssClass). Without client script the target, OK and cancel controls work on the
// server: a click on a button target shows the popup, a click on OkControlID or CancelControlID hides it.
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : ExtenderControlBase
    {
        /// <summary>The popup's styles that this extender sets.</summary>
        private static readonly string[] PlacingStyles = { "display", "position", "left", "top", "transform", "z-index" };

        public string PopupControlID
        {
            get { return (string)ViewState["PopupControlID"] ?? string.Empty; }
            set { ViewState["PopupControlID"] = value; }
        }

        public string BackgroundCssClass
        {
            get { return (string)ViewState["BackgroundCssClass"] ?? string.Empty; }
            set { ViewState["BackgroundCssClass"] = value; }
        }

        public string OkControlID
        {
            get { return (string)ViewState["OkControlID"] ?? string.Empty; }
            set { ViewState["OkControlID"] = value; }
        }

        public string CancelControlID
        {
            get { return (string)ViewState["CancelControlID"] ?? string.Empty; }
            set { ViewState["CancelControlID"] = value; }
        }

        private bool Shown
        {
            get { return (bool?)ViewState["Shown"] ?? false; }
            set { ViewState["Shown"] = value; }
        }

        public void Show()
        {
            Shown = true;
        }

        public void Hide()
        {
            Shown = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            IButtonControl target = TargetControl as IButtonControl;
            if (target != null)
            {
                target.Click += delegate { Show(); };
            }
            foreach (string id in new[] { OkControlID, CancelControlID })
            {
                IButtonControl button = FindControlHelper(id) as IButtonControl;
                if (button != null)
                {
                    button.Click += delegate { Hide(); };
                }
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Control popup = FindControlHelper(PopupControlID);
            if (popup == null)
            {
                throw new InvalidOperationException("The PopupControlID of '" + ID + "' is not valid. A control with ID '"
                    + PopupControlID + "' could not be found.");
            }
            CssStyleCollection style = popup is WebControl ? ((WebControl)popup).Style
                : popup is HtmlControl ? ((HtmlControl)popup).Style
                : null;
            if (style == null)
            {
                throw new InvalidOperationException("The PopupControlID of '" + ID + "' must name a control that renders one element (a Panel, for example).");
            }
            // The style is written out whole, because Mono's CssStyleCollection.Remove leaves the
            // rendered style text as it was.
            StringBuilder text = new StringBuilder();
            foreach (string key in style.Keys)
            {
                if (Array.IndexOf(PlacingStyles, key.ToLowerInvariant()) < 0)
                {
                    text.Append(key).Append(':').Append(style[key]).Append(';');
                }
            }
            text.Append(Enabled && Shown
                ? "position:fixed;left:50%;top:50%;transform:translate(-50%, -50%);z-index:10001;"
                : "display:none;");
            style.Value = text.ToString();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!Enabled || !Shown)
            {
                return;
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_backgroundElement");
            if (BackgroundCssClass.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, BackgroundCssClass);
            }
            writer.AddStyleAttribute("position", "fixed");
            writer.AddStyleAttribute("left", "0");
            writer.AddStyleAttribute("top", "0");
            writer.AddStyleAttribute("width", "100%");
            writer.AddStyleAttribute("height", "100%");
            writer.AddStyleAttribute("z-index", "10000");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
        }
    }
}
