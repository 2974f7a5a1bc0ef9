// STAND-IN for DayPilot's menu item (the library can't be had here), written for this project; it is
// not the real library. One entry of a DayPilotMenu: its text and what a click does. Action
// "JavaScript" runs the item's JavaScript in the browser, with "e" holding the clicked event or day
// cell (see DayPilotScheduler); any other item posts back and raises the scheduler's EventMenuClick
// with Command (or, when no Command is given, Action) as the command.
namespace DayPilot.Web.Ui.Menu
{
    public class MenuItem
    {
        public string Text { get; set; }

        public string Action { get; set; }

        /// <summary>The command name EventMenuClick hands the page; Action when left empty.</summary>
        public string Command { get; set; }

        /// <summary>Script run when Action is "JavaScript".</summary>
        public string JavaScript { get; set; }

        internal bool IsClientSide
        {
            get { return string.Equals(Action, "JavaScript", System.StringComparison.OrdinalIgnoreCase); }
        }

        internal string CommandName
        {
            get { return string.IsNullOrEmpty(Command) ? Action : Command; }
        }
    }
}
