/*
 * Holds a time category's code, name, description and pay element number, with audit fields.
 */
using System;

namespace EAL
{
    public class clsTimeCategoryEAL
    {
        public clsTimeCategoryEAL()
        {
        }

        /// <summary>
        /// Sets only TimeCategoryId; every other property keeps its default until assigned.
        /// </summary>
        public clsTimeCategoryEAL(decimal id)
        {
            TimeCategoryId = id;
        }

        public decimal TimeCategoryId { get; set; }
        public string CategoryCode { get; set; }
        public string CategoryName { get; set; }
        public string Description { get; set; }
        public string PayElementNumber { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
