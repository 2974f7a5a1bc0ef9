// STAND-IN for DayPilot's bubble event arguments (the library can't be had here), written for this
// project; it is not the real library. RenderEventBubble hands the page the event's tag values and
// takes back the HTML to show for it.
using System;

namespace DayPilot.Web.Ui.Events.Bubble
{
    public class RenderEventBubbleEventArgs : EventArgs
    {
        internal RenderEventBubbleEventArgs(EventTag tag)
        {
            Tag = tag;
        }

        public EventTag Tag { get; private set; }

        public string InnerHTML { get; set; }
    }

    public delegate void RenderEventBubbleEventHandler(object sender, RenderEventBubbleEventArgs e);
}
