namespace EAL
{
    public class clsClockingDeviceConfigurationEAL
    {
        public decimal ClockingDeviceIDref { get; set; }
        public bool IsActive { get; set; }
    }
}
