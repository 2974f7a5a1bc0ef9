// STAND-IN for DayPilot's bubble (the library can't be had here), written for this project; it is not
// the real library. Renders nothing itself: a DayPilotScheduler whose BubbleID names it puts a
// "Details" post-back link on each event; clicking it raises RenderEventBubble with the event's tag,
// and the scheduler shows the InnerHTML the page sets below its grid.
using System.Web.UI;
using DayPilot.Web.Ui.Events.Bubble;

namespace DayPilot.Web.Ui
{
    public class DayPilotBubble : Control
    {
        public event RenderEventBubbleEventHandler RenderEventBubble;

        internal string GetEventBubbleHtml(SchedulerEvent ev)
        {
            RenderEventBubbleEventArgs args = new RenderEventBubbleEventArgs(ev.Tag);
            if (RenderEventBubble != null)
            {
                RenderEventBubble(this, args);
            }
            return args.InnerHTML;
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
