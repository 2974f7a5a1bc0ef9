// STAND-IN for AjaxControlToolkit's ColorPickerExtender (the library can't be had here), written for
// this project; it is not the real library. No picker is drawn: the colour is typed as hex into the
// target text box, and SelectedColor only keeps the value the page sets.
namespace AjaxControlToolkit
{
    public class ColorPickerExtender : ExtenderControlBase
    {
        public string SelectedColor
        {
            get { return (string)ViewState["SelectedColor"] ?? ""; }
            set { ViewState["SelectedColor"] = value; }
        }
    }
}
