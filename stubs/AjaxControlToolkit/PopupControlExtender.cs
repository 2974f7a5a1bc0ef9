// STAND-IN for AjaxControlToolkit's PopupControlExtender (the library can't be had here), written for
// this project; it is not the real library. Without client script nothing pops up: the PopupControlID
// control stays where the page puts it. The extender keeps its settings only.
namespace AjaxControlToolkit
{
    public enum PopupControlPopupPosition
    {
        Center,
        Top,
        Left,
        Bottom,
        Right,
    }

    public class PopupControlExtender : ExtenderControlBase
    {
        public string PopupControlID { get; set; }

        public PopupControlPopupPosition Position { get; set; }
    }
}
