// STAND-IN for AjaxControlToolkit's MaskedEditValidator (the library can't be had here), written for
// this project; it is not the real library. A server-side validator of the text box that a masked
// edit extender serves: empty text is valid only when IsValidEmpty, other text must match
// ValidationExpression when one is given. It has no client script.
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class MaskedEditValidator : BaseValidator
    {
        public MaskedEditValidator()
        {
            IsValidEmpty = true;
            EnableClientScript = false;
        }

        public string ControlExtender { get; set; }

        public bool IsValidEmpty { get; set; }

        public string EmptyValueMessage { get; set; }

        public string InvalidValueMessage { get; set; }

        public string ValidationExpression { get; set; }

        protected override bool EvaluateIsValid()
        {
            string text = GetControlValidationValue(ControlToValidate) ?? "";
            if (text.Trim().Length == 0)
            {
                ErrorMessage = EmptyValueMessage ?? ErrorMessage;
                return IsValidEmpty;
            }
            ErrorMessage = InvalidValueMessage ?? ErrorMessage;
            return string.IsNullOrEmpty(ValidationExpression) || Regex.IsMatch(text, ValidationExpression);
        }
    }
}
