// STAND-IN for AjaxControlToolkit's CalendarExtender (the library can't be had here), written for this
// project; it is not the real library. There is no pop-up calendar: the date is typed into the target
// text box in Format.
namespace AjaxControlToolkit
{
    public class CalendarExtender : ExtenderControlBase
    {
        public string Format { get; set; }
    }
}
