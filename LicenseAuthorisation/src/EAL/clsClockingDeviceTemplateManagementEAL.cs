using System;

namespace EAL
{
    /// <summary>Face scanner templates to be sent from one device to others (comma-separated ids).</summary>
    public class clsClockingDeviceTemplateManagementEAL
    {
        public decimal FromMachineID { get; set; }
        public string ToMachineID { get; set; }
        public bool IsSent { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
