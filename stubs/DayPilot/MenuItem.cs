// STAND-IN for DayPilot's menu item (the library can't be had here), written for this project; it is
// not the real library. One entry of a DayPilotMenu: its text and the action name that the menu's
// click event hands to the page.
namespace DayPilot.Web.Ui.Menu
{
    public class MenuItem
    {
        public string Text { get; set; }

        public string Action { get; set; }
    }
}
