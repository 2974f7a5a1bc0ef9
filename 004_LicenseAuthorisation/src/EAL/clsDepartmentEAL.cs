namespace EAL
{
    public class clsDepartmentEAL
    {
        public decimal UserIdRef { get; set; }
    }
}
