/*
 * A company's id, code and name plus a user id reference.
 */
namespace EAL
{
    public class clsCompanyEAL
    {
        public decimal CompanyID { get; set; }
        public string CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public decimal UserIdRef { get; set; }
    }
}
