namespace EAL
{
    public class clsAbsenceCodeEAL
    {
    }
}
