// STAND-IN for DayPilot's scheduler (the library can't be had here), written for this project; it is
// not the real library, nor a rebuilt scheduler: no client script, no dragging. DataBind reads the
// DataSource table's rows into events through the Data*Field column names (DataTagFields: a comma list
// of columns whose values each event carries as its Tag). The control renders an HTML table: one row
// per resource (name and extra columns), one column per day from StartDate for Days days, and in each
// cell the events of that resource on that day, as the page's BeforeEventRender shapes them, each
// followed by one link per item of its context menu (a post-back raising EventMenuClick, or the item's
// JavaScript run with "e" = {value, start, end, resource, text}) and, when BubbleID names a
// DayPilotBubble, a "Details" link whose bubble HTML is shown below the grid. When
// ContextMenuSelectionID names a menu, each day cell also offers that menu's JavaScript items in a
// drop-down list, run with "e" = {start, end, resource} (the day; dates as yyyy-MM-ddTHH:mm:ss). A
// message given to UpdateWithMessage is shown above the grid. Resources and events are kept in view
// state, so the grid survives a postback that does not bind again. Export draws the same grid as an
// image (row headers and event texts) with System.Drawing.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DayPilot.Web.Ui.Enums;
using DayPilot.Web.Ui.Events;
using DayPilot.Web.Ui.Events.Scheduler;

namespace DayPilot.Web.Ui
{
    internal class SchedulerEvent
    {
        public DateTime Start;
        public DateTime End;
        public string Text;
        public string Value;
        public string ResourceId;
        public EventTag Tag;

        /// <summary>Whether the event overlaps the day; an event that ends at or before its start counts on its start day.</summary>
        public bool IsOn(DateTime day)
        {
            DateTime end = End > Start ? End : Start.AddTicks(1);
            return Start < day.AddDays(1) && end > day;
        }
    }

    public class DayPilotScheduler : WebControl, IPostBackEventHandler
    {
        private const int LineHeight = 20;
        private List<SchedulerEvent> events = new List<SchedulerEvent>();
        private string message;
        private string bubbleHtml;

        public DayPilotScheduler()
            : base(HtmlTextWriterTag.Div)
        {
            Resources = new List<Resource>();
            RowHeaderColumnWidths = "";
            CellWidth = 40;
        }

        public event BeforeEventRenderEventHandler BeforeEventRender;

        public event BeforeHeaderRenderEventHandler BeforeResHeaderRender;

        public event EventMenuClickEventHandler EventMenuClick;

        /// <summary>The rows, in order. Events go on the row whose Id equals their resource field.</summary>
        public List<Resource> Resources { get; private set; }

        /// <summary>A DataTable (or DataView) read by DataBind.</summary>
        public object DataSource { get; set; }

        public string DataStartField { get; set; }

        public string DataEndField { get; set; }

        public string DataTextField { get; set; }

        public string DataValueField { get; set; }

        public string DataResourceField { get; set; }

        /// <summary>Comma list of the columns each event carries as its Tag.</summary>
        public string DataTagFields { get; set; }

        /// <summary>ID of the DayPilotMenu offered on events whose ContextMenuClientName is left empty.</summary>
        public string ContextMenuID { get; set; }

        /// <summary>ID of the DayPilotMenu whose JavaScript items each day cell offers (the real control's time-range selection menu).</summary>
        public string ContextMenuSelectionID { get; set; }

        /// <summary>ID of the DayPilotBubble raised by each event's "Details" link.</summary>
        public string BubbleID { get; set; }

        public DateTime StartDate
        {
            get { return ViewState["StartDate"] as DateTime? ?? DateTime.Today; }
            set { ViewState["StartDate"] = value; }
        }

        public int Days
        {
            get { return ViewState["Days"] as int? ?? 1; }
            set { ViewState["Days"] = value; }
        }

        /// <summary>Comma list of the row-header column widths in pixels: the name column, then each extra column.</summary>
        public string RowHeaderColumnWidths { get; set; }

        /// <summary>Width of a day column in pixels.</summary>
        public int CellWidth { get; set; }

        /// <summary>CSS font size of the headers (and of the exported image's headers), e.g. "11px".</summary>
        public string HeaderFontSize { get; set; }

        /// <summary>CSS font size of the events (and of the exported image's events), e.g. "11px".</summary>
        public string EventFontSize { get; set; }

        /// <summary>True while Export runs (its BeforeEventRender and BeforeResHeaderRender calls see it).</summary>
        public bool IsExport { get; private set; }

        public override void DataBind()
        {
            base.DataBind();
            events = new List<SchedulerEvent>();
            DataTable table = DataSource as DataTable;
            if (table == null && DataSource is DataView)
            {
                table = ((DataView)DataSource).ToTable();
            }
            else if (table == null && DataSource != null)
            {
                throw new NotSupportedException("The DayPilot stand-in binds a DataTable or a DataView.");
            }
            if (table == null)
            {
                return;
            }
            string[] tagNames = (DataTagFields ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
            foreach (DataRow row in table.Rows)
            {
                events.Add(new SchedulerEvent
                {
                    Start = ToDate(Field(row, DataStartField)),
                    End = ToDate(Field(row, DataEndField)),
                    Text = Convert.ToString(Field(row, DataTextField)),
                    Value = Convert.ToString(Field(row, DataValueField)),
                    ResourceId = Convert.ToString(Field(row, DataResourceField)),
                    Tag = new EventTag(tagNames, tagNames.Select(name => Field(row, name)).ToArray()),
                });
            }
        }

        /// <summary>The stand-in renders the whole control on every postback, so there is nothing more to do.</summary>
        public void Update(CallBackUpdateType updateType)
        {
        }

        /// <summary>Shows the message above the grid in this response.</summary>
        public void UpdateWithMessage(string message)
        {
            this.message = message;
        }

        /// <summary>An image of the grid: headers, then one row per resource with its events' texts and colours.</summary>
        public MemoryStream Export(ImageFormat format)
        {
            IsExport = true;
            try
            {
                string corner;
                string[] rowHeaders;
                BeforeEventRenderEventArgs[] shown;
                Prepare(out corner, out rowHeaders, out shown);
                int[] headerWidths = Enumerable.Range(0, HeaderColumnCount).Select(i => HeaderWidth(i) > 0 ? HeaderWidth(i) : 100).ToArray();
                int cellWidth = CellWidth > 0 ? CellWidth : 40;
                int days = Math.Max(Days, 0);
                ILookup<string, int> byResource = EventsByResource();
                List<int>[][] cells = Resources.Select(r => Enumerable.Range(0, days).Select(d => EventsOn(byResource, r, d)).ToArray()).ToArray();
                int[] rowHeights = cells.Select(row => LineHeight * Math.Max(1, row.Select(c => c.Count).DefaultIfEmpty(0).Max())).ToArray();
                int headerWidth = headerWidths.Sum();

                using (Bitmap bitmap = new Bitmap(Math.Max(1, headerWidth + days * cellWidth), LineHeight + rowHeights.Sum()))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (Font headerFont = MakeFont(HeaderFontSize))
                using (Font eventFont = MakeFont(EventFontSize))
                {
                    graphics.Clear(Color.White);
                    DrawCell(graphics, headerFont, PlainText(corner), new Rectangle(0, 0, headerWidth, LineHeight), null);
                    for (int d = 0; d < days; d++)
                    {
                        DrawCell(graphics, headerFont, DayTitle(d), new Rectangle(headerWidth + d * cellWidth, 0, cellWidth, LineHeight), null);
                    }
                    int y = LineHeight;
                    for (int r = 0; r < Resources.Count; r++)
                    {
                        int x = 0;
                        for (int c = 0; c < headerWidths.Length; c++)
                        {
                            string text = c == 0 ? rowHeaders[r] : c <= Resources[r].Columns.Count ? Resources[r].Columns[c - 1].InnerHTML : "";
                            DrawCell(graphics, headerFont, PlainText(text), new Rectangle(x, y, headerWidths[c], rowHeights[r]), null);
                            x += headerWidths[c];
                        }
                        for (int d = 0; d < days; d++)
                        {
                            Rectangle cell = new Rectangle(headerWidth + d * cellWidth, y, cellWidth, rowHeights[r]);
                            DrawCell(graphics, eventFont, "", cell, null);
                            for (int k = 0; k < cells[r][d].Count; k++)
                            {
                                BeforeEventRenderEventArgs ev = shown[cells[r][d][k]];
                                DrawCell(graphics, eventFont, PlainText(ev.InnerHTML), new Rectangle(cell.X, y + k * LineHeight, cellWidth, LineHeight), ToColor(ev.BackgroundColor));
                            }
                        }
                        y += rowHeights[r];
                    }
                    MemoryStream stream = new MemoryStream();
                    bitmap.Save(stream, format);
                    stream.Position = 0;
                    return stream;
                }
            }
            finally
            {
                IsExport = false;
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string corner;
            string[] rowHeaders;
            BeforeEventRenderEventArgs[] shown;
            Prepare(out corner, out rowHeaders, out shown);
            DayPilotMenu defaultMenu = string.IsNullOrEmpty(ContextMenuID) ? null : NamingContainer.FindControl(ContextMenuID) as DayPilotMenu;
            DayPilotMenu cellMenu = string.IsNullOrEmpty(ContextMenuSelectionID) ? null : NamingContainer.FindControl(ContextMenuSelectionID) as DayPilotMenu;
            List<Menu.MenuItem> cellItems = cellMenu == null || !cellMenu.Visible ? new List<Menu.MenuItem>() : cellMenu.MenuItems.Where(i => i.IsClientSide).ToList();
            bool hasBubble = Bubble != null;
            ILookup<string, int> byResource = EventsByResource();

            if (!string.IsNullOrEmpty(message))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "scheduler_message");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.WriteEncodedText(message);
                writer.RenderEndTag();
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "2");
            writer.AddStyleAttribute("border-collapse", "collapse");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, HeaderColumnCount.ToString(CultureInfo.InvariantCulture));
            RenderHeaderCell(writer, corner, 0);
            for (int d = 0; d < Days; d++)
            {
                RenderHeaderCell(writer, HttpUtility.HtmlEncode(DayTitle(d)), CellWidth);
            }
            writer.RenderEndTag();

            for (int r = 0; r < Resources.Count; r++)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                RenderHeaderCell(writer, rowHeaders[r], HeaderWidth(0));
                for (int c = 1; c < HeaderColumnCount; c++)
                {
                    RenderHeaderCell(writer, c <= Resources[r].Columns.Count ? Resources[r].Columns[c - 1].InnerHTML : "", HeaderWidth(c));
                }
                for (int d = 0; d < Days; d++)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                    AddSizeStyles(writer, CellWidth, EventFontSize);
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    foreach (int index in EventsOn(byResource, Resources[r], d))
                    {
                        BeforeEventRenderEventArgs ev = shown[index];
                        DayPilotMenu menu = string.IsNullOrEmpty(ev.ContextMenuClientName) ? defaultMenu : DayPilotMenu.FindByClientName(Page, ev.ContextMenuClientName);
                        if (!string.IsNullOrEmpty(ev.CssClass))
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Class, ev.CssClass);
                        }
                        if (!string.IsNullOrEmpty(ev.BackgroundColor))
                        {
                            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ev.BackgroundColor);
                        }
                        writer.RenderBeginTag(HtmlTextWriterTag.Div);
                        writer.Write(ev.InnerHTML);
                        if (menu != null)
                        {
                            SchedulerEvent source = events[index];
                            foreach (Menu.MenuItem item in menu.MenuItems)
                            {
                                if (item.IsClientSide)
                                {
                                    RenderScriptLink(writer, ClientObject("value", source.Value, "start", source.Start, "end", source.End, "resource", source.ResourceId, "text", source.Text), item);
                                }
                                else
                                {
                                    RenderLink(writer, "menu:" + index.ToString(CultureInfo.InvariantCulture) + ":" + item.CommandName, item.Text);
                                }
                            }
                        }
                        if (hasBubble)
                        {
                            RenderLink(writer, "bubble:" + index.ToString(CultureInfo.InvariantCulture), "Details");
                        }
                        writer.RenderEndTag();
                    }
                    if (cellItems.Count > 0)
                    {
                        DateTime day = StartDate.Date.AddDays(d);
                        RenderCellMenu(writer, ClientObject("start", day, "end", day.AddDays(1), "resource", Resources[r].Id), cellItems);
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();

            if (bubbleHtml != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "scheduler_bubble");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write(bubbleHtml);
                writer.RenderEndTag();
            }
        }

        /// <summary>"menu:&lt;event index&gt;:&lt;action&gt;" raises EventMenuClick; "bubble:&lt;event index&gt;" asks the bubble for its HTML.</summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            string[] parts = eventArgument.Split(new[] { ':' }, 3);
            int index;
            if (parts.Length < 2 || !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out index) || index >= events.Count)
            {
                return;
            }
            if (parts[0] == "menu" && parts.Length == 3 && EventMenuClick != null)
            {
                EventMenuClick(this, new EventMenuClickEventArgs(parts[2], events[index]));
            }
            else if (parts[0] == "bubble" && Bubble != null)
            {
                bubbleHtml = Bubble.GetEventBubbleHtml(events[index]) ?? "";
            }
        }

        protected override object SaveViewState()
        {
            object[] resources = Resources.Select(r => (object)new object[] { r.Name, r.Id, r.Columns.Select(c => (object)c.InnerHTML).ToArray() }).ToArray();
            object[] tagNames = events.Count == 0 ? new object[0] : events[0].Tag.Names.Cast<object>().ToArray();
            object[] rows = events.Select(e => (object)new object[] { e.Start, e.End, e.Text, e.Value, e.ResourceId, e.Tag.Values }).ToArray();
            return new object[] { base.SaveViewState(), resources, tagNames, rows };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = (object[])savedState;
            base.LoadViewState(state[0]);
            Resources.Clear();
            foreach (object[] r in (object[])state[1])
            {
                Resource resource = new Resource((string)r[0], (string)r[1]) { Expanded = true };
                resource.Columns.AddRange(((object[])r[2]).Select(c => new ResourceColumn((string)c)));
                Resources.Add(resource);
            }
            string[] tagNames = ((object[])state[2]).Cast<string>().ToArray();
            events = ((object[])state[3]).Cast<object[]>().Select(e => new SchedulerEvent
            {
                Start = (DateTime)e[0],
                End = (DateTime)e[1],
                Text = (string)e[2],
                Value = (string)e[3],
                ResourceId = (string)e[4],
                Tag = new EventTag(tagNames, (object[])e[5]),
            }).ToList();
        }

        private DayPilotBubble Bubble
        {
            get { return string.IsNullOrEmpty(BubbleID) ? null : NamingContainer.FindControl(BubbleID) as DayPilotBubble; }
        }

        /// <summary>The name column plus the most extra columns any resource has.</summary>
        private int HeaderColumnCount
        {
            get { return 1 + Resources.Select(r => r.Columns.Count).DefaultIfEmpty(0).Max(); }
        }

        /// <summary>Raises BeforeResHeaderRender for the corner and each row, and BeforeEventRender for each event.</summary>
        private void Prepare(out string corner, out string[] rowHeaders, out BeforeEventRenderEventArgs[] shown)
        {
            corner = RaiseHeader(true, "&nbsp;");
            rowHeaders = Resources.Select(r => RaiseHeader(false, HttpUtility.HtmlEncode(r.Name))).ToArray();
            shown = events.Select(e =>
            {
                BeforeEventRenderEventArgs args = new BeforeEventRenderEventArgs(e.Tag, HttpUtility.HtmlEncode(e.Text));
                if (BeforeEventRender != null)
                {
                    BeforeEventRender(this, args);
                }
                return args;
            }).ToArray();
        }

        private string RaiseHeader(bool isCorner, string innerHTML)
        {
            BeforeHeaderRenderEventArgs args = new BeforeHeaderRenderEventArgs(isCorner, innerHTML);
            if (BeforeResHeaderRender != null)
            {
                BeforeResHeaderRender(this, args);
            }
            return args.InnerHTML;
        }

        /// <summary>Indexes of the events by resource id.</summary>
        private ILookup<string, int> EventsByResource()
        {
            return Enumerable.Range(0, events.Count).ToLookup(i => events[i].ResourceId ?? "");
        }

        /// <summary>Indexes of the events of the resource on day number <paramref name="day"/> from StartDate.</summary>
        private List<int> EventsOn(ILookup<string, int> byResource, Resource resource, int day)
        {
            DateTime date = StartDate.Date.AddDays(day);
            return byResource[resource.Id ?? ""].Where(i => events[i].IsOn(date)).ToList();
        }

        private string DayTitle(int day)
        {
            return StartDate.Date.AddDays(day).ToString("ddd d MMM");
        }

        private int HeaderWidth(int column)
        {
            string[] widths = (RowHeaderColumnWidths ?? "").Split(',');
            int width;
            return column < widths.Length && int.TryParse(widths[column].Trim(), out width) ? width : 0;
        }

        private void RenderHeaderCell(HtmlTextWriter writer, string innerHTML, int width)
        {
            AddSizeStyles(writer, width, HeaderFontSize);
            writer.RenderBeginTag(HtmlTextWriterTag.Th);
            writer.Write(innerHTML);
            writer.RenderEndTag();
        }

        private static void AddSizeStyles(HtmlTextWriter writer, int width, string fontSize)
        {
            if (width > 0)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, width.ToString(CultureInfo.InvariantCulture) + "px");
            }
            if (!string.IsNullOrEmpty(fontSize))
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, fontSize);
            }
        }

        private void RenderLink(HtmlTextWriter writer, string argument, string text)
        {
            writer.Write(' ');
            writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, argument, true));
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.WriteEncodedText(text ?? "");
            writer.RenderEndTag();
        }

        /// <summary>A link running the item's JavaScript with "e" set to the object given.</summary>
        private static void RenderScriptLink(HtmlTextWriter writer, string clientObject, Menu.MenuItem item)
        {
            writer.Write(' ');
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "var e=" + clientObject + ";" + item.JavaScript + ";return false;");
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.WriteEncodedText(item.Text ?? "");
            writer.RenderEndTag();
        }

        /// <summary>A drop-down list of the day cell's menu items (no name, so it is not posted): choosing one runs its JavaScript.</summary>
        private static void RenderCellMenu(HtmlTextWriter writer, string clientObject, List<Menu.MenuItem> items)
        {
            string script = "var e=" + clientObject + ";var i=this.selectedIndex;this.selectedIndex=0;switch(i){"
                + string.Concat(items.Select((item, i) => "case " + (i + 1).ToString(CultureInfo.InvariantCulture) + ":" + item.JavaScript + ";break;")) + "}";
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange, script);
            writer.AddAttribute(HtmlTextWriterAttribute.Title, "Menu");
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            writer.RenderBeginTag(HtmlTextWriterTag.Option);
            writer.Write("...");
            writer.RenderEndTag();
            foreach (Menu.MenuItem item in items)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text ?? "");
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        /// <summary>A JavaScript object literal of the name/value pairs given (dates as yyyy-MM-ddTHH:mm:ss).</summary>
        private static string ClientObject(params object[] pairs)
        {
            List<string> members = new List<string>();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                object value = pairs[i + 1];
                string text = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
                members.Add(pairs[i] + ":'" + HttpUtility.JavaScriptStringEncode(text ?? "") + "'");
            }
            return "{" + string.Join(",", members) + "}";
        }

        private static object Field(DataRow row, string column)
        {
            if (string.IsNullOrEmpty(column))
            {
                return null;
            }
            object value = row[column];
            return value is DBNull ? null : value;
        }

        private static DateTime ToDate(object value)
        {
            return value == null ? DateTime.MinValue : value is DateTime ? (DateTime)value : Convert.ToDateTime(value, CultureInfo.CurrentCulture);
        }

        private static void DrawCell(Graphics graphics, Font font, string text, Rectangle cell, Color? fill)
        {
            if (fill.HasValue)
            {
                using (SolidBrush brush = new SolidBrush(fill.Value))
                {
                    graphics.FillRectangle(brush, cell);
                }
            }
            graphics.DrawRectangle(Pens.Black, cell);
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter, LineAlignment = StringAlignment.Center })
            {
                graphics.DrawString(text, font, Brushes.Black, new RectangleF(cell.X + 2, cell.Y, Math.Max(0, cell.Width - 4), Math.Min(cell.Height, LineHeight)), format);
            }
        }

        /// <summary>A font of a CSS size such as "11px" or "8pt" (11px when none or another unit is given).</summary>
        private static Font MakeFont(string cssSize)
        {
            Match match = Regex.Match(cssSize ?? "", @"^\s*([0-9]*\.?[0-9]+)\s*(px|pt)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return new Font(FontFamily.GenericSansSerif, 11, GraphicsUnit.Pixel);
            }
            float size = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            return new Font(FontFamily.GenericSansSerif, size, match.Groups[2].Value.ToLowerInvariant() == "pt" ? GraphicsUnit.Point : GraphicsUnit.Pixel);
        }

        private static Color? ToColor(string cssColor)
        {
            if (string.IsNullOrEmpty(cssColor))
            {
                return null;
            }
            try
            {
                return ColorTranslator.FromHtml(cssColor);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The text of an HTML fragment: tags dropped, entities decoded, white space collapsed.</summary>
        private static string PlainText(string html)
        {
            string text = HttpUtility.HtmlDecode(Regex.Replace(html ?? "", "<[^>]*>", " "));
            return Regex.Replace(text, @"\s+", " ").Trim();
        }
    }
}
