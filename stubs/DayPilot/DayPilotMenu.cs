// STAND-IN for DayPilot's context menu (the library can't be had here), written for this project; it
// is not the real library. Renders nothing itself: a DayPilotScheduler writes the menu's items as
// plain links on each event whose ContextMenuClientName is this menu's ClientObjectName (or, when an
// event names no menu, on every event of the scheduler whose ContextMenuID is this menu's ID), and
// its JavaScript items on each day cell when the scheduler's ContextMenuSelectionID is this menu's
// ID. Clicking a post-back item raises the scheduler's EventMenuClick with the item's Command (or
// Action) as Command; a JavaScript item runs its script (see MenuItem).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using DayPilot.Web.Ui.Menu;

namespace DayPilot.Web.Ui
{
    [ParseChildren(true, "MenuItems")]
    [PersistChildren(false)]
    public class DayPilotMenu : Control
    {
        private const string PageItemsKey = "DayPilot.Web.Ui.DayPilotMenu";

        public DayPilotMenu()
        {
            MenuItems = new List<MenuItem>();
        }

        /// <summary>The name events choose this menu by (BeforeEventRenderEventArgs.ContextMenuClientName).</summary>
        public string ClientObjectName { get; set; }

        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<MenuItem> MenuItems { get; private set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            List<DayPilotMenu> menus = Page.Items[PageItemsKey] as List<DayPilotMenu>;
            if (menus == null)
            {
                menus = new List<DayPilotMenu>();
                Page.Items[PageItemsKey] = menus;
            }
            menus.Add(this);
        }

        /// <summary>The visible menu of the page with this ClientObjectName, or null.</summary>
        internal static DayPilotMenu FindByClientName(Page page, string clientObjectName)
        {
            List<DayPilotMenu> menus = page.Items[PageItemsKey] as List<DayPilotMenu>;
            return menus == null ? null : menus.FirstOrDefault(m => m.Visible && m.ClientObjectName == clientObjectName);
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
