using System.Data;

namespace DAL
{
    public class clsClockingDataStatusDAL : clsDALBase
    {
        public DataTable SelectAll()
        {
            return GetTable("SELECT ClockingDataStatusID, Symbol, StatusName, Description FROM ClockingDataStatus ORDER BY ClockingDataStatusID");
        }

        public DataTable SelectClockingDevices()
        {
            return GetTable("SELECT ClockingDeviceID, ClockingDeviceName FROM ClockingDevice ORDER BY ClockingDeviceName");
        }

        /// <summary>File types a device supports; a fileId above 0 narrows them to that one.</summary>
        public DataTable SelectClockingDeviceSupportedFileTypes(decimal clockingDeviceId, decimal fileId)
        {
            return GetTable("SELECT FileIDref, FileName FROM ClockingDeviceFileType WHERE ClockingDeviceIDref = @ClockingDeviceID AND (@FileID = 0 OR FileIDref = @FileID) ORDER BY FileName",
                "@ClockingDeviceID", clockingDeviceId, "@FileID", fileId);
        }
    }
}
