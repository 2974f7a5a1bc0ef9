namespace EAL
{
    public class clsEmployeeEAL
    {
        public decimal EmployeeId { get; set; }
    }
}
