// STAND-IN for AjaxControlToolkit's TabPanel (the library can't be had here), written for this
// project; it is not the real library. One tab of a TabContainer: HeaderText is its header, and its
// ContentTemplate is instantiated into the panel in OnInit (TemplateInstance.Single, so the controls
// inside are page fields and exist before view state is loaded). The panel is hidden while it is not
// the active tab.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class TabPanel : WebControl, INamingContainer
    {
        public TabPanel()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public string HeaderText { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateInstance(TemplateInstance.Single)]
        public ITemplate ContentTemplate { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (ContentTemplate != null)
            {
                ContentTemplate.InstantiateIn(this);
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (((TabContainer)Parent).ActiveTab != this)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            base.AddAttributesToRender(writer);
        }
    }
}
