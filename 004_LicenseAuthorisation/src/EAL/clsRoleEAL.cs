namespace EAL
{
    public class clsRoleEAL
    {
        public decimal UserIdRef { get; set; }
    }
}
