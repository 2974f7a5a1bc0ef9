namespace EAL
{
    public class clsDesignationEAL
    {
        public string DepartmentIdList { get; set; }
        public decimal UserIdRef { get; set; }
    }
}
