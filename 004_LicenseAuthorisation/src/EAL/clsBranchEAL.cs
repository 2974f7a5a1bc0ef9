namespace EAL
{
    public class clsBranchEAL
    {
        public decimal UserIdRef { get; set; }
    }
}
