namespace EAL
{
    public class clsClockingDeviceConfigurationEAL
    {
        public decimal ClockingDeviceConfigurationID { get; set; }
        public decimal ClockingDeviceIDref { get; set; }
        public bool IsActive { get; set; }
    }
}
