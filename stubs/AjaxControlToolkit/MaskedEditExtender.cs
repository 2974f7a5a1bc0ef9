// STAND-IN for AjaxControlToolkit's MaskedEditExtender (the library can't be had here), written for
// this project; it is not the real library. Nothing masks the text box here: the extender keeps its
// settings, which MaskedEditValidator reads to check what was typed.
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
        public string Mask
        {
            get { return (string)ViewState["Mask"] ?? string.Empty; }
            set { ViewState["Mask"] = value; }
        }

        public MaskedEditType MaskType
        {
            get { return (MaskedEditType?)ViewState["MaskType"] ?? MaskedEditType.None; }
            set { ViewState["MaskType"] = value; }
        }

        public MaskedEditUserTimeFormat UserTimeFormat
        {
            get { return (MaskedEditUserTimeFormat?)ViewState["UserTimeFormat"] ?? MaskedEditUserTimeFormat.None; }
            set { ViewState["UserTimeFormat"] = value; }
        }

        public bool AcceptAMPM
        {
            get { return (bool?)ViewState["AcceptAMPM"] ?? false; }
            set { ViewState["AcceptAMPM"] = value; }
        }

        /// <summary>Culture the typed dates, times and numbers are read in; empty is the page's culture.</summary>
        public string CultureName
        {
            get { return (string)ViewState["CultureName"] ?? string.Empty; }
            set { ViewState["CultureName"] = value; }
        }

        public bool AutoComplete
        {
            get { return (bool?)ViewState["AutoComplete"] ?? true; }
            set { ViewState["AutoComplete"] = value; }
        }

        public bool ClearMaskOnLostFocus
        {
            get { return (bool?)ViewState["ClearMaskOnLostFocus"] ?? true; }
            set { ViewState["ClearMaskOnLostFocus"] = value; }
        }
    }
}
