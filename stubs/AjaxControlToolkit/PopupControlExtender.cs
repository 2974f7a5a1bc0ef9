// STAND-IN for AjaxControlToolkit's PopupControlExtender (the library can't be had here), written for
// this project; it is not the real library. Without client script nothing pops up: the PopupControlID
// control stays where the page puts it and is shown as the page leaves it. The extender keeps its
// settings only.
namespace AjaxControlToolkit
{
    public enum PopupControlPopupPosition
    {
        Center,
        Top,
        Left,
        Bottom,
        Right,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public class PopupControlExtender : ExtenderControlBase
    {
        public string PopupControlID
        {
            get { return (string)ViewState["PopupControlID"] ?? string.Empty; }
            set { ViewState["PopupControlID"] = value; }
        }

        public PopupControlPopupPosition Position
        {
            get { return (PopupControlPopupPosition?)ViewState["Position"] ?? PopupControlPopupPosition.Center; }
            set { ViewState["Position"] = value; }
        }
    }
}
