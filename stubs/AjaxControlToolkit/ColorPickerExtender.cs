// STAND-IN for AjaxControlToolkit's ColorPickerExtender (the library can't be had here), written for
// this project; it is not the real library. There is no colour palette: the colour is typed into the
// target text box as hex digits. The extender keeps SelectedColor only.
namespace AjaxControlToolkit
{
    public class ColorPickerExtender : ExtenderControlBase
    {
        /// <summary>The colour as hex digits (e.g. "FF0000"), as the page hands it over.</summary>
        public string SelectedColor
        {
            get { return (string)ViewState["SelectedColor"] ?? string.Empty; }
            set { ViewState["SelectedColor"] = value; }
        }
    }
}
