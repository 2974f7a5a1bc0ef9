/*
 * Holds a role's code, name, audit fields and a user id reference; the decimal constructor sets
 * only RoleId and leaves the rest at their defaults.
 */
using System;

namespace EAL
{
    public class clsRoleEAL
    {
        public clsRoleEAL()
        {
        }

        public clsRoleEAL(decimal id)
        {
            RoleId = id;
        }

        public decimal RoleId { get; set; }
        public string RoleCode { get; set; }
        public string RoleName { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public decimal UserIdRef { get; set; }
    }
}
