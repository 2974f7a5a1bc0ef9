/*
 * Describes one clocking device's connection settings: the address, port, terminal name and file
 * path, all kept as strings, plus the device it refers to and an active flag.
 */
namespace EAL
{
    public class clsClockingDeviceConfigurationEAL
    {
        public clsClockingDeviceConfigurationEAL()
        {
        }

        /// <summary>
        /// Sets only the id; every other property stays at its default.
        /// </summary>
        public clsClockingDeviceConfigurationEAL(decimal clockingDeviceConfigurationId)
        {
            ClockingDeviceConfigurationID = clockingDeviceConfigurationId;
        }

        public decimal ClockingDeviceConfigurationID { get; set; }
        public decimal DeviceID { get; set; }
        public string IPAddress { get; set; }
        public string PortNumber { get; set; }
        public string TerminalName { get; set; }
        public string FilePath { get; set; }
        public decimal ClockingDeviceIDref { get; set; }
        public bool IsActive { get; set; }
    }
}
