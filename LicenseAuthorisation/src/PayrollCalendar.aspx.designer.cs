// Designer partial of Admin_PayrollCalendar (site/Admin/PayrollCalendar.aspx):
// the code-behind uses none of the markup's controls (the page only hosts ucPayrollCalendar).
public partial class Admin_PayrollCalendar
{
}
