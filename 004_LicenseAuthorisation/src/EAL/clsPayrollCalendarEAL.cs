namespace EAL
{
    public class clsPayrollCalendarEAL
    {
    }
}
