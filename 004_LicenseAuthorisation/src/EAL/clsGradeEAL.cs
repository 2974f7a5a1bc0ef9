namespace EAL
{
    public class clsGradeEAL
    {
        public decimal UserIdRef { get; set; }
    }
}
