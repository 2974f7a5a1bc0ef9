// STAND-IN for AjaxControlToolkit's TabPanel (the library can't be had here), written for this
// project; it is not the real library. One tab of a TabContainer: HeaderText (or a HeaderTemplate) is
// its header, and its ContentTemplate is instantiated into the panel in OnInit (TemplateInstance.Single,
// so the controls inside are page fields and exist before view state is loaded). The TabContainer
// renders the header and shows the panel only while it is the active tab. A disabled tab's header is
// not a link; a hidden tab (Visible = false) has no header and no panel.
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class TabPanel : WebControl, INamingContainer
    {
        private Control header;

        public TabPanel()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>The header's text, written as given (it may hold markup, as in the toolkit).</summary>
        [DefaultValue("")]
        public string HeaderText
        {
            get { return (string)ViewState["HeaderText"] ?? string.Empty; }
            set { ViewState["HeaderText"] = value; }
        }

        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate HeaderTemplate { get; set; }

        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate ContentTemplate { get; set; }

        private TabContainer Owner
        {
            get { return Parent as TabContainer; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (HeaderTemplate != null)
            {
                header = new Control();
                HeaderTemplate.InstantiateIn(header);
                Controls.Add(header);
            }
            if (ContentTemplate != null)
            {
                ContentTemplate.InstantiateIn(this);
            }
        }

        /// <summary>Writes this tab's header; a link when <paramref name="postBackLink"/> is given.</summary>
        internal void RenderHeader(HtmlTextWriter writer, bool active, string postBackLink)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "__tab_" + ClientID);
            string cssClass = "ajax__tab_tab";
            if (active)
            {
                cssClass += " ajax__tab_active";
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
            }
            else if (postBackLink == null)
            {
                cssClass += " ajax__tab_disabled";
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "GrayText");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            if (postBackLink != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, postBackLink);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
            }
            else
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
            }
            if (header != null)
            {
                header.RenderControl(writer);
            }
            else
            {
                writer.Write(HeaderText);
            }
            writer.RenderEndTag();
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            TabContainer owner = Owner;
            if (owner != null && owner.ActiveTab != this)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            if (string.IsNullOrEmpty(CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_panel");
            }
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Control child in Controls)
            {
                if (child != header)
                {
                    child.RenderControl(writer);
                }
            }
        }
    }
}
