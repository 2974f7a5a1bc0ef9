/*
 * Manages ClockingDeviceConfiguration rows: device lists, a paged list, adding, saving, activating
 * and deleting. InsertUpdate and ActivateInActivate both call Conflict first, which runs up to
 * four COUNT queries against the other rows and returns 1 when none match, or a code from 0 to -3
 * naming the first clash. The callers return that code in place of an id. InsertUpdate checks
 * against all other devices, while activation checks only the active ones.
 * ValidateDeviceConfiguration counts the employee links and clockings that refer to a device.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsClockingDeviceConfigurationDAL : clsDALBase
    {
        /// <summary>The clocking devices of one kind (2: face scanners), active or not as asked.</summary>
        public DataTable SelectAllFaceScanners(clsClockingDeviceConfigurationEAL objEAL)
        {
            // The entity's own id is excluded, so the device being edited is left out of its own
            // list; the id is cast to DECIMAL(18,0) so the column has that type in the result.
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

        /// <summary>One page of the devices of the type asked for (0 for all), active or not as asked, and their count.</summary>
        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsClockingDeviceConfigurationEAL objEAL)
        {
            // The inner JOIN leaves out configurations whose device type has no ClockingDevice
            // row, and because IsActive has no "either" value, one page holds only active or only
            // inactive devices.
            return GetPage("SELECT c.ClockingDeviceConfigurationID, c.ClockingDeviceIDref, d.ClockingDeviceName, c.DeviceID, c.IPAddress, c.PortNumber, c.FilePath, c.TerminalName, c.IsActive"
                + " FROM ClockingDeviceConfiguration c JOIN ClockingDevice d ON d.ClockingDeviceID = c.ClockingDeviceIDref",
                "WHERE (@DeviceType = 0 OR c.ClockingDeviceIDref = @DeviceType) AND c.IsActive = @IsActive", sortExpression, sortDirection, pageIndex, pageSize,
                new[] { "ClockingDeviceName", "TerminalName", "DeviceID", "IPAddress", "PortNumber", "FilePath", "IsActive" }, "@DeviceType", objEAL.ClockingDeviceIDref, "@IsActive", objEAL.IsActive);
        }

        /// <summary>
        /// Why the device's settings can't be stored next to the other devices (active ones, when
        /// activating): 0 the same settings exist, -3 the terminal name is taken, -2 the IP address
        /// is, -1 the device id is; 1 when they can.
        /// </summary>
        private int Conflict(decimal id, decimal deviceType, decimal deviceId, string ipAddress, string portNumber, string filePath, string terminalName, bool activeOnly)
        {
            // Null text values become empty strings so they compare equal to the IFNULL-mapped
            // columns; the same array is passed to all four queries.
            object[] parameters = { "@Id", id, "@DeviceType", deviceType, "@DeviceID", deviceId, "@IPAddress", ipAddress ?? "", "@PortNumber", portNumber ?? "",
                "@FilePath", filePath ?? "", "@TerminalName", terminalName ?? "", "@ActiveOnly", activeOnly };
            // Every check ignores the row with the given id, so saving a device unchanged doesn't
            // clash with itself; with activeOnly false, inactive rows count too.
            string others = "SELECT COUNT(*) FROM ClockingDeviceConfiguration WHERE ClockingDeviceConfigurationID <> @Id AND (@ActiveOnly = 0 OR IsActive = 1) AND ";
            // This check runs first, so a full match of type, device id, IP, port and path returns
            // 0 even if the name is taken as well; IFNULL lets a stored null match an empty or
            // zero input.
            if (Convert.ToInt32(Scalar(others + "ClockingDeviceIDref = @DeviceType AND IFNULL(DeviceID, 0) = @DeviceID AND IFNULL(IPAddress, '') = @IPAddress"
                + " AND IFNULL(PortNumber, '') = @PortNumber AND IFNULL(FilePath, '') = @FilePath", parameters)) > 0) return 0;
            // Order decides the code: another device with a different IP but the same terminal
            // name gives -3 before the IP and device-id tests run.
            if (Convert.ToInt32(Scalar(others + "TerminalName = @TerminalName", parameters)) > 0) return -3;
            // An empty IP address skips this test, so devices without an IP never clash on it.
            if (Convert.ToInt32(Scalar(others + "@IPAddress <> '' AND IPAddress = @IPAddress", parameters)) > 0) return -2;
            // Likewise, a device id of 0 or less skips the device-id test.
            if (Convert.ToInt32(Scalar(others + "@DeviceID > 0 AND DeviceID = @DeviceID", parameters)) > 0) return -1;
            return 1;
        }

        /// <summary>Adds (id 0, active) or saves the device; its id, or the conflict's code (0, -1, -2, -3).</summary>
        public decimal InsertUpdate(clsClockingDeviceConfigurationEAL objEAL)
        {
            // Passing false checks against inactive devices too, so a new or edited device can't
            // take settings held by a deactivated one.
            int conflict = Conflict(objEAL.ClockingDeviceConfigurationID, objEAL.ClockingDeviceIDref, objEAL.DeviceID, objEAL.IPAddress, objEAL.PortNumber, objEAL.FilePath, objEAL.TerminalName, false);
            if (conflict < 1)
            {
                return conflict;
            }
            // A device id of 0 or less is stored as null, which the IFNULL in Conflict reads back
            // as 0.
            object[] parameters = { "@Id", objEAL.ClockingDeviceConfigurationID, "@DeviceType", objEAL.ClockingDeviceIDref, "@DeviceID", objEAL.DeviceID > 0 ? (object)objEAL.DeviceID : null,
                "@IPAddress", objEAL.IPAddress, "@PortNumber", objEAL.PortNumber, "@FilePath", objEAL.FilePath, "@TerminalName", objEAL.TerminalName, "@Now", DateTime.Now };
            // An id above 0 updates the row in place and leaves IsActive as it was; otherwise the
            // row is inserted as active and its new id is returned.
            if (objEAL.ClockingDeviceConfigurationID > 0)
            {
                Execute("UPDATE ClockingDeviceConfiguration SET ClockingDeviceIDref = @DeviceType, DeviceID = @DeviceID, IPAddress = @IPAddress, PortNumber = @PortNumber, FilePath = @FilePath,"
                    + " TerminalName = @TerminalName, ModifiedDate = @Now WHERE ClockingDeviceConfigurationID = @Id", parameters);
                return objEAL.ClockingDeviceConfigurationID;
            }
            return InsertRow("INSERT INTO ClockingDeviceConfiguration (ClockingDeviceIDref, DeviceID, IPAddress, PortNumber, FilePath, TerminalName, IsActive, CreatedDate)"
                + " VALUES (@DeviceType, @DeviceID, @IPAddress, @PortNumber, @FilePath, @TerminalName, 1, @Now)", parameters);
        }

        /// <summary>How many employees and clockings use the device.</summary>
        public int ValidateDeviceConfiguration(clsClockingDeviceConfigurationEAL objEAL)
        {
            // Adds the two counts, so 2 employee links and 5 clockings give 7; 0 means no row
            // refers to the device.
            return Convert.ToInt32(Scalar("SELECT (SELECT COUNT(*) FROM EmployeeDeviceConfiguration WHERE ClockingDeviceConfigurationIDRef = @Id)"
                + " + (SELECT COUNT(*) FROM ClockingData WHERE ClockingDeviceConfigurationIDref = @Id)", "@Id", objEAL.ClockingDeviceConfigurationID));
        }

        public int Delete(clsClockingDeviceConfigurationEAL objEAL)
        {
            // Returns the result of Execute for the delete; the usage counts are not checked here.
            return Execute("DELETE FROM ClockingDeviceConfiguration WHERE ClockingDeviceConfigurationID = @Id", "@Id", objEAL.ClockingDeviceConfigurationID);
        }

        /// <summary>Activates or deactivates the device; its id, or the conflict's code with the active devices when activating.</summary>
        public decimal ActivateInActivate(decimal clockingDeviceConfigurationId, bool isActive)
        {
            DataTable dt = GetTable("SELECT * FROM ClockingDeviceConfiguration WHERE ClockingDeviceConfigurationID = @Id", "@Id", clockingDeviceConfigurationId);
            if (dt.Rows.Count == 0)
            {
                // An unknown id returns -1, the same value Conflict uses for a taken device id.
                return -1;
            }
            DataRow dr = dt.Rows[0];
            // Only activation runs Conflict, and only against active devices; deactivating sets 1
            // and skips it. A null DeviceID becomes 0, and Convert.ToString turns null text
            // columns into empty strings, so those tests are skipped.
            int conflict = isActive ? Conflict(clockingDeviceConfigurationId, Convert.ToDecimal(dr["ClockingDeviceIDref"]), dr["DeviceID"] == DBNull.Value ? 0 : Convert.ToDecimal(dr["DeviceID"]),
                Convert.ToString(dr["IPAddress"]), Convert.ToString(dr["PortNumber"]), Convert.ToString(dr["FilePath"]), Convert.ToString(dr["TerminalName"]), true) : 1;
            // A terminal-name clash (-3) doesn't block activation; codes 0, -2 and -1 do, and the
            // active flag is then left unchanged.
            if (conflict < 1 && conflict != -3)
            {
                return conflict;
            }
            Execute("UPDATE ClockingDeviceConfiguration SET IsActive = @IsActive WHERE ClockingDeviceConfigurationID = @Id", "@IsActive", isActive, "@Id", clockingDeviceConfigurationId);
            return clockingDeviceConfigurationId;
        }
    }
}
