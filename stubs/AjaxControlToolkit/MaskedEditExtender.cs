// STAND-IN for AjaxControlToolkit's MaskedEditExtender (the library can't be had here), written for
// this project; it is not the real library. Nothing masks the text box here: the extender keeps the
// settings that the code gives it.
namespace AjaxControlToolkit
{
    public enum MaskedEditType
    {
        None,
        Date,
        Number,
        Time,
        DateTime
    }

    public enum MaskedEditUserTimeFormat
    {
        None,
        TwentyFourHour
    }

    public class MaskedEditExtender : ExtenderControlBase
    {
        public string Mask { get; set; }

        public MaskedEditType MaskType { get; set; }

        public MaskedEditUserTimeFormat UserTimeFormat { get; set; }

        public bool AcceptAMPM { get; set; }

        public string CultureName { get; set; }

        public bool AutoComplete { get; set; }

        public bool ClearMaskOnLostFocus { get; set; }
    }
}
