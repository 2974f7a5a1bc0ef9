// STAND-IN for AjaxControlToolkit's TabContainer (the library can't be had here), written for this
// project; it is not the real library. Renders the headers of its visible TabPanels as links that post
// back (the tab index is the event argument) above the panels; only the active panel is shown, the
// others are rendered with display:none so their fields still post. ActiveTabIndex is kept in control
// state; picking another tab raises ActiveTabChanged. Every tab change posts back, so AutoPostBack is
// only kept.
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(typeof(TabPanel))]
    [PersistChildren(false)]
    public class TabContainer : WebControl, INamingContainer, IPostBackEventHandler
    {
        public TabContainer()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public event EventHandler ActiveTabChanged;

        public int ActiveTabIndex { get; set; }

        public bool AutoPostBack { get; set; }

        public TabPanel[] Tabs
        {
            get { return Controls.OfType<TabPanel>().ToArray(); }
        }

        /// <summary>The tab shown: the active one, or the first visible one when that is hidden; setting it makes a tab the active one.</summary>
        public TabPanel ActiveTab
        {
            get
            {
                TabPanel[] tabs = Tabs;
                return ActiveTabIndex < tabs.Length && tabs[ActiveTabIndex].Visible ? tabs[ActiveTabIndex] : tabs.FirstOrDefault(tab => tab.Visible);
            }
            set
            {
                ActiveTabIndex = Array.IndexOf(Tabs, value);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresControlState(this);
        }

        protected override object SaveControlState()
        {
            return ActiveTabIndex;
        }

        protected override void LoadControlState(object savedState)
        {
            ActiveTabIndex = (int)savedState;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            TabPanel[] tabs = Tabs;
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < tabs.Length; i++)
            {
                if (tabs[i].Visible)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, "__tab_" + tabs[i].ClientID);
                    if (tabs[i] != ActiveTab && tabs[i].Enabled)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString(), true));
                    }
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.Write(tabs[i].HeaderText);
                    writer.RenderEndTag();
                    writer.Write(' ');
                }
            }
            writer.RenderEndTag();
            foreach (TabPanel tab in tabs)
            {
                tab.RenderControl(writer);
            }
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            ActiveTabIndex = int.Parse(eventArgument);
            if (ActiveTabChanged != null)
            {
                ActiveTabChanged(this, EventArgs.Empty);
            }
        }
    }
}
