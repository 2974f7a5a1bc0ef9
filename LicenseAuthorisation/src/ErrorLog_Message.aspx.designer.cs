// Designer partial of ErrorLog_Message (site/ErrorLog/Message.aspx):
// the code-behind uses none of the markup's controls.
public partial class ErrorLog_Message
{
}
