namespace EAL
{
    public class clsTimeCategoryEAL
    {
    }
}
