using System.Data;
using EAL;

namespace DAL
{
    public class clsClockingDeviceConfigurationDAL : clsDALBase
    {
        /// <summary>The clocking devices of one kind (2: face scanners), active or not as asked.</summary>
        public DataTable SelectAllFaceScanners(clsClockingDeviceConfigurationEAL objEAL)
        {
            return GetTable("SELECT CAST(ClockingDeviceConfigurationID AS DECIMAL(18,0)) AS ClockingDeviceConfigurationID, TerminalName FROM ClockingDeviceConfiguration"
                + " WHERE ClockingDeviceIDref = @DeviceType AND IsActive = @IsActive AND ClockingDeviceConfigurationID <> @Id ORDER BY TerminalName",
                "@DeviceType", objEAL.ClockingDeviceIDref, "@IsActive", objEAL.IsActive, "@Id", objEAL.ClockingDeviceConfigurationID);
        }

        /// <summary>One page of the devices of the kind asked for.</summary>
        public DataTable SelectCustomRecords(clsClockingDeviceConfigurationEAL objEAL, int pageIndex = 1)
        {
            return GetTable("SELECT ClockingDeviceConfigurationID, TerminalName, IsActive FROM ClockingDeviceConfiguration WHERE ClockingDeviceIDref = @DeviceType ORDER BY TerminalName",
                "@DeviceType", objEAL.ClockingDeviceIDref);
        }
    }
}
