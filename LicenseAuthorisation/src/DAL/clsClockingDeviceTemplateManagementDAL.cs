/*
 * Inserts one ClockingDeviceTemplateManagement row from the entity, recording the source and
 * target machine ids, the sent flag, and both the created and modified audit fields, and returns
 * the value InsertRow gives back.
 */
using EAL;

namespace DAL
{
    public class clsClockingDeviceTemplateManagementDAL : clsDALBase
    {
        /// <summary>Stores the templates to send; the record's id.</summary>
        public decimal Insert(clsClockingDeviceTemplateManagementEAL objEAL)
        {
            return InsertRow("INSERT INTO ClockingDeviceTemplateManagement (FromMachineID, ToMachineID, IsSent, CreatedBy, CreatedDate, ModifiedBy, ModifiedDate)"
                + " VALUES (@From, @To, @IsSent, @CreatedBy, @CreatedDate, @ModifiedBy, @ModifiedDate)", "@From", objEAL.FromMachineID, "@To", objEAL.ToMachineID,
                "@IsSent", objEAL.IsSent, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate, "@ModifiedBy", objEAL.ModifiedBy, "@ModifiedDate", objEAL.ModifiedDate);
        }
    }
}
