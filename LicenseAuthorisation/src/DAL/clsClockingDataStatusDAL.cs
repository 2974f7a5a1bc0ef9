/*
 * Supplies the clocking status and device lists and imports clocking rows from a DataTable.
 * ImportDataFile checks each row with two scalar queries, an employee lookup and a duplicate
 * count, before inserting it into ClockingData. It copies each refused row, with its reason, into
 * a table of the same shape and returns that table.
 */
using System;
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
            return GetTable("SELECT FileIDref, FileName, FileCategory FROM ClockingDeviceFileType WHERE ClockingDeviceIDref = @ClockingDeviceID AND (@FileID = 0 OR FileIDref = @FileID) ORDER BY FileName",
                "@ClockingDeviceID", clockingDeviceId, "@FileID", fileId);
        }

        /// <summary>
        /// Stores the imported clockings: each row's clocking number names a current employee, and a
        /// clocking the employee has at that time already is left out. The rows refused, with why.
        /// </summary>
        public DataTable ImportDataFile(DataTable dtClockings, string fileName)
        {
            // Clone copies the columns but no rows, so the input must already hold an ErrorMessage
            // column for refused rows to be marked; an import with no refusals returns an empty
            // table.
            DataTable dtRefused = dtClockings.Clone();
            foreach (DataRow dr in dtClockings.Rows)
            {
                // The clocking number is trimmed before the lookup, and employees whose
                // EmployeeStatus is 'T' are not matched; no match gives a null result.
                object employeeId = Scalar("SELECT EmployeeId FROM Employee WHERE ClockingNumber = @Number AND EmployeeStatus <> 'T'", "@Number", Convert.ToString(dr["ClockingNumber"]).Trim());
                // The duplicate count runs only once an employee is found, and counts only rows
                // not flagged as deleted with exactly the same date and time; an empty string
                // means the row passes.
                string error = employeeId == null ? "Employee with this clocking number does not exist."
                    : Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ClockingData WHERE EmployeeIDref = @EmployeeId AND ClockingDateTime = @Time AND IsDeleted = 0",
                        "@EmployeeId", employeeId, "@Time", dr["ClockingDateTime"])) > 0 ? "Clocking already exists." : "";
                if (error != "")
                {
                    dtRefused.ImportRow(dr);
                    dtRefused.Rows[dtRefused.Rows.Count - 1]["ErrorMessage"] = error;
                    continue;
                }
                // ClockingDate keeps only the date part, so 08:05 on a given day is stored with
                // midnight of that day, while the full time fills both ClockingDateTime and
                // OriginalClockingDateTime.
                DateTime time = Convert.ToDateTime(dr["ClockingDateTime"]);
                // Each stored clocking gets a new GUID in braced "B" format as its
                // ActualClockingID, the Imported clocking type, and the local DateTime.Now as its
                // creation time.
                Execute("INSERT INTO ClockingData (ActualClockingID, OriginalClockingID, EmployeeIDref, ClockingNumber, ClockingDate, ClockingDateTime, OriginalClockingDateTime, ClockingType,"
                    + " ClockingDeviceConfigurationIDref, CreatedDate) VALUES (@Id, @OriginalId, @EmployeeId, @Number, @Date, @Time, @Time, @Type, @Device, @Now)",
                    "@Id", Guid.NewGuid().ToString("B"), "@OriginalId", dr["OriginalClockingID"], "@EmployeeId", employeeId, "@Number", dr["ClockingNumber"], "@Date", time.Date, "@Time", time,
                    "@Type", (int)clsEnum.ClockingType.Imported, "@Device", dr["ClockingDeviceConfigurationIDref"], "@Now", DateTime.Now);
            }
            return dtRefused;
        }
    }
}
