// STAND-IN for AjaxControlToolkit's MaskedEditValidator (the library can't be had here), written for
// this project; it is not the real library. A server-side validator of the text box that a
// MaskedEditExtender (ControlExtender) works on, checking as the toolkit's server side does: empty
// text (unless IsValidEmpty), ValidationExpression, and for the extender's MaskType a date, time or
// number in its CultureName, within MinimumValue and MaximumValue. A failed check puts its message
// into ErrorMessage and Text.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class MaskedEditValidator : BaseValidator
    {
        public string ControlExtender
        {
            get { return (string)ViewState["ControlExtender"] ?? string.Empty; }
            set { ViewState["ControlExtender"] = value; }
        }

        public bool IsValidEmpty
        {
            get { return (bool?)ViewState["IsValidEmpty"] ?? true; }
            set { ViewState["IsValidEmpty"] = value; }
        }

        public string EmptyValueMessage
        {
            get { return (string)ViewState["EmptyValueMessage"] ?? string.Empty; }
            set { ViewState["EmptyValueMessage"] = value; }
        }

        public string InvalidValueMessage
        {
            get { return (string)ViewState["InvalidValueMessage"] ?? string.Empty; }
            set { ViewState["InvalidValueMessage"] = value; }
        }

        public string ValidationExpression
        {
            get { return (string)ViewState["ValidationExpression"] ?? string.Empty; }
            set { ViewState["ValidationExpression"] = value; }
        }

        public string MinimumValue
        {
            get { return (string)ViewState["MinimumValue"] ?? string.Empty; }
            set { ViewState["MinimumValue"] = value; }
        }

        public string MinimumValueMessage
        {
            get { return (string)ViewState["MinimumValueMessage"] ?? string.Empty; }
            set { ViewState["MinimumValueMessage"] = value; }
        }

        public string MaximumValue
        {
            get { return (string)ViewState["MaximumValue"] ?? string.Empty; }
            set { ViewState["MaximumValue"] = value; }
        }

        public string MaximumValueMessage
        {
            get { return (string)ViewState["MaximumValueMessage"] ?? string.Empty; }
            set { ViewState["MaximumValueMessage"] = value; }
        }

        protected override bool EvaluateIsValid()
        {
            string text = (GetControlValidationValue(ControlToValidate) ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                return IsValidEmpty || Fail(EmptyValueMessage);
            }
            if (ValidationExpression.Length > 0 && !Regex.IsMatch(text, ValidationExpression))
            {
                return Fail(InvalidValueMessage);
            }
            MaskedEditExtender extender = FindExtender();
            if (extender == null || extender.MaskType == MaskedEditType.None)
            {
                return true;
            }
            CultureInfo culture = extender.CultureName.Length > 0
                ? CultureInfo.GetCultureInfo(extender.CultureName)
                : CultureInfo.CurrentCulture;
            IComparable value = Parse(text, extender.MaskType, culture);
            if (value == null)
            {
                return Fail(InvalidValueMessage);
            }
            IComparable minimum = MinimumValue.Length > 0 ? Parse(MinimumValue, extender.MaskType, culture) : null;
            if (minimum != null && value.CompareTo(minimum) < 0)
            {
                return Fail(MinimumValueMessage);
            }
            IComparable maximum = MaximumValue.Length > 0 ? Parse(MaximumValue, extender.MaskType, culture) : null;
            if (maximum != null && value.CompareTo(maximum) > 0)
            {
                return Fail(MaximumValueMessage);
            }
            return true;
        }

        private MaskedEditExtender FindExtender()
        {
            for (Control container = NamingContainer; container != null; container = container.NamingContainer)
            {
                MaskedEditExtender found = container.FindControl(ControlExtender) as MaskedEditExtender;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>The text as a number, date or time of day; null when it is none.</summary>
        private static IComparable Parse(string text, MaskedEditType type, CultureInfo culture)
        {
            switch (type)
            {
                case MaskedEditType.Number:
                    decimal number;
                    return decimal.TryParse(text, NumberStyles.Number, culture, out number) ? (IComparable)number : null;
                case MaskedEditType.Time:
                    DateTime time;
                    return DateTime.TryParse(text, culture, DateTimeStyles.NoCurrentDateDefault, out time)
                        && time.Date == DateTime.MinValue.Date ? (IComparable)time.TimeOfDay : null;
                default:
                    DateTime date;
                    return DateTime.TryParse(text, culture, DateTimeStyles.None, out date) ? (IComparable)date : null;
            }
        }

        private bool Fail(string message)
        {
            ErrorMessage = message;
            Text = message;
            return false;
        }
    }
}
