/*
 * Carries only one clocking id string, ActualClockingID.
 */
namespace EAL
{
    public class clsEmployeeLoginEAL
    {
        public string ActualClockingID { get; set; }
    }
}
