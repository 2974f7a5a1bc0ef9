using System.Data;
using EAL;

namespace DAL
{
    public class clsClockingDeviceConfigurationDAL : clsDALBase
    {
        /// <summary>The clocking devices of one kind (2: face scanners), active or not as asked.</summary>
        public DataTable SelectAllFaceScanners(clsClockingDeviceConfigurationEAL objEAL)
        {
            return GetTable("SELECT ClockingDeviceConfigurationID, TerminalName FROM ClockingDeviceConfiguration WHERE ClockingDeviceIDref = @DeviceType AND IsActive = @IsActive ORDER BY TerminalName",
                "@DeviceType", objEAL.ClockingDeviceIDref, "@IsActive", objEAL.IsActive);
        }
    }
}
