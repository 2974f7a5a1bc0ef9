namespace EAL
{
    public class clsWorkingRuleEAL
    {
        public decimal WorkingRuleID { get; set; }
        public decimal EmployeeId { get; set; }
    }
}
