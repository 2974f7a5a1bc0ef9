/*
 * Holds a user account: its name, password, contact and audit fields, plus the UserCompanyList
 * through UserGradeList strings. IsActive is an int rather than a bool.
 */
using System;

namespace EAL
{
    public class clsUserEAL
    {
        public decimal UserId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public int IsActive { get; set; }
        public string UserCompanyList { get; set; }
        public string UserBranchList { get; set; }
        public string UserDepartmentList { get; set; }
        public string UserDesignationList { get; set; }
        public string UserGradeList { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
