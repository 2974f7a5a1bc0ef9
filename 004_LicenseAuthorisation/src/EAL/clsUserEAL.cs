namespace EAL
{
    public class clsUserEAL
    {
        public string UserName { get; set; }
    }
}
