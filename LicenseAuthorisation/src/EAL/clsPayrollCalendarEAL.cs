/*
 * Holds one payroll calendar: its code, name, numeric type, the StartDate to EndDate span and
 * audit fields. No constructor fills it from a row.
 */
using System;

namespace EAL
{
    public class clsPayrollCalendarEAL
    {
        public decimal PayrollCalendarId { get; set; }
        public string PayrollCalendarCode { get; set; }
        public string PayrollCalendarName { get; set; }
        public decimal PayrollCalendarType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
