// STAND-IN for DayPilot's scheduler event arguments (the library can't be had here), written for this
// project; it is not the real library. BeforeEventRender lets the page set how one event is shown,
// BeforeResHeaderRender the HTML of a row header or of the corner cell, and EventMenuClick hands it
// the menu item's action and the clicked event's data. EventTag holds the event's DataTagFields
// values by column name.
using System;
using System.Collections.Generic;

namespace DayPilot.Web.Ui.Events
{
    public class EventTag
    {
        private readonly string[] names;
        private readonly object[] values;

        internal EventTag(string[] names, object[] values)
        {
            this.names = names;
            this.values = values;
        }

        internal string[] Names
        {
            get { return names; }
        }

        internal object[] Values
        {
            get { return values; }
        }

        public int Count
        {
            get { return names.Length; }
        }

        /// <summary>The value of the named tag field (null for a null value or a name not in DataTagFields).</summary>
        public object this[string name]
        {
            get
            {
                int i = Array.FindIndex(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
                return i < 0 ? null : values[i];
            }
        }
    }

    public class BeforeEventRenderEventArgs : EventArgs
    {
        internal BeforeEventRenderEventArgs(EventTag tag, string innerHTML)
        {
            Tag = tag;
            InnerHTML = innerHTML;
        }

        public EventTag Tag { get; private set; }

        /// <summary>HTML shown in the event's box; the event's text, encoded, until the page sets it.</summary>
        public string InnerHTML { get; set; }

        public string BackgroundColor { get; set; }

        public string CssClass { get; set; }

        /// <summary>ClientObjectName of the DayPilotMenu whose items are offered on this event.</summary>
        public string ContextMenuClientName { get; set; }

        // Kept only: the stand-in has no client script, so nothing moves, resizes or is clicked.
        public string BackgroundRepeat { get; set; }

        public bool EventMoveEnabled { get; set; }

        public bool EventResizeEnabled { get; set; }

        public bool EventClickEnabled { get; set; }

        public bool DurationBarVisible { get; set; }
    }

    public class BeforeHeaderRenderEventArgs : EventArgs
    {
        internal BeforeHeaderRenderEventArgs(bool isCorner, string innerHTML)
        {
            IsCorner = isCorner;
            InnerHTML = innerHTML;
        }

        /// <summary>True for the corner cell above the row headers, false for a resource's name cell.</summary>
        public bool IsCorner { get; private set; }

        public string InnerHTML { get; set; }
    }

    public class EventMenuClickEventArgs : EventArgs
    {
        internal EventMenuClickEventArgs(string command, SchedulerEvent ev)
        {
            Command = command;
            Value = ev.Value;
            Start = ev.Start;
            ResourceId = ev.ResourceId;
            Tag = ev.Tag;
        }

        /// <summary>The Command (or, when it has none, the Action) of the menu item clicked.</summary>
        public string Command { get; private set; }

        public string Value { get; private set; }

        public DateTime Start { get; private set; }

        public string ResourceId { get; private set; }

        public EventTag Tag { get; private set; }
    }
}

namespace DayPilot.Web.Ui.Events.Scheduler
{
    public delegate void BeforeEventRenderEventHandler(object sender, BeforeEventRenderEventArgs e);

    public delegate void BeforeHeaderRenderEventHandler(object sender, BeforeHeaderRenderEventArgs e);

    public delegate void EventMenuClickEventHandler(object sender, EventMenuClickEventArgs e);
}
