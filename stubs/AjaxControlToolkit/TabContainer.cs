// STAND-IN for AjaxControlToolkit's TabContainer (the library can't be had here), written for this
// project; it is not the real library. Renders its TabPanels as a row of header links that post back
// (the tab index is the event argument) above the panels; only the active panel is shown, the others
// are rendered with display:none so their fields still post. ActiveTabIndex is kept in control state.
// Picking another tab raises ActiveTabChanged; setting ActiveTabIndex or ActiveTab in code switches the
// shown tab without raising it. Without client script every tab change posts back, so AutoPostBack is
// only kept.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(typeof(TabPanel))]
    [PersistChildren(false)]
    public class TabContainer : WebControl, INamingContainer, IPostBackEventHandler
    {
        private static readonly object ActiveTabChangedKey = new object();

        private int activeTabIndex;

        public TabContainer()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public event EventHandler ActiveTabChanged
        {
            add { Events.AddHandler(ActiveTabChangedKey, value); }
            remove { Events.RemoveHandler(ActiveTabChangedKey, value); }
        }

        public TabPanelCollection Tabs
        {
            get { return (TabPanelCollection)Controls; }
        }

        /// <summary>Index into Tabs (hidden tabs count too) of the tab shown.</summary>
        [DefaultValue(0)]
        public virtual int ActiveTabIndex
        {
            get { return activeTabIndex; }
            set
            {
                if (value < -1 || (Tabs.Count > 0 && value >= Tabs.Count))
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                activeTabIndex = value;
            }
        }

        public TabPanel ActiveTab
        {
            get
            {
                int index = ActiveTabIndex;
                return index >= 0 && index < Tabs.Count ? Tabs[index] : null;
            }
            set
            {
                int index = value == null ? -1 : Tabs.IndexOf(value);
                if (index < 0)
                {
                    throw new ArgumentException("The tab is not in this TabContainer.", "value");
                }
                ActiveTabIndex = index;
            }
        }

        [DefaultValue(false)]
        public bool AutoPostBack
        {
            get { return (bool?)ViewState["AutoPostBack"] ?? false; }
            set { ViewState["AutoPostBack"] = value; }
        }

        protected virtual void OnActiveTabChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[ActiveTabChangedKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override ControlCollection CreateControlCollection()
        {
            return new TabPanelCollection(this);
        }

        protected override void AddParsedSubObject(object obj)
        {
            TabPanel tab = obj as TabPanel;
            if (tab != null)
            {
                Controls.Add(tab);
            }
            else if (!(obj is LiteralControl) || ((LiteralControl)obj).Text.Trim().Length > 0)
            {
                throw new HttpParseException("A TabContainer can only contain TabPanel controls.");
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page != null)
            {
                Page.RegisterRequiresControlState(this);
            }
        }

        protected override object SaveControlState()
        {
            return new Pair(base.SaveControlState(), activeTabIndex);
        }

        protected override void LoadControlState(object savedState)
        {
            Pair pair = savedState as Pair;
            if (pair == null)
            {
                base.LoadControlState(savedState);
                return;
            }
            base.LoadControlState(pair.First);
            activeTabIndex = (int)pair.Second;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // A hidden or missing active tab gives way to the first visible one, so that what is
            // shown and ActiveTabIndex agree.
            TabPanel active = ActiveTab;
            if (active == null || !active.Visible)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (Tabs[i].Visible)
                    {
                        activeTabIndex = i;
                        break;
                    }
                }
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_header");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < Tabs.Count; i++)
            {
                TabPanel tab = Tabs[i];
                if (!tab.Visible)
                {
                    continue;
                }
                bool active = i == ActiveTabIndex;
                bool clickable = !active && tab.Enabled && Enabled && Page != null;
                string link = clickable
                    ? Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString(CultureInfo.InvariantCulture), true)
                    : null;
                tab.RenderHeader(writer, active, link);
                writer.Write(' ');
            }
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_body");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < Tabs.Count; i++)
            {
                Tabs[i].RenderControl(writer);
            }
            writer.RenderEndTag();
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            int index;
            if (!int.TryParse(eventArgument, NumberStyles.Integer, CultureInfo.InvariantCulture, out index)
                || index < 0 || index >= Tabs.Count || index == ActiveTabIndex)
            {
                return;
            }
            TabPanel tab = Tabs[index];
            if (!tab.Visible || !tab.Enabled || !Enabled)
            {
                return;
            }
            activeTabIndex = index;
            OnActiveTabChanged(EventArgs.Empty);
        }
    }

    /// <summary>The TabPanels of a TabContainer (its Controls), by index.</summary>
    public class TabPanelCollection : ControlCollection
    {
        public TabPanelCollection(TabContainer owner)
            : base(owner)
        {
        }

        public new TabPanel this[int index]
        {
            get { return (TabPanel)base[index]; }
        }

        public override void Add(Control child)
        {
            base.Add(AsTabPanel(child));
        }

        public override void AddAt(int index, Control child)
        {
            base.AddAt(index, AsTabPanel(child));
        }

        private static TabPanel AsTabPanel(Control child)
        {
            TabPanel tab = child as TabPanel;
            if (tab == null)
            {
                throw new ArgumentException("A TabContainer can only contain TabPanel controls.", "child");
            }
            return tab;
        }
    }
}
