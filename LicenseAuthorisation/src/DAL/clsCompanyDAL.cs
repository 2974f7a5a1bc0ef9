using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsCompanyDAL : clsDALBase
    {
        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsCompanyEAL objEAL)
        {
            return GetPage("SELECT CompanyID, CompanyCode, CompanyName FROM Company",
                "WHERE CompanyCode LIKE CONCAT('%', @CompanyCode, '%') AND CompanyName LIKE CONCAT('%', @CompanyName, '%') AND " + UserScope("CompanyID", "Company"),
                sortExpression, sortDirection, pageIndex, pageSize, new[] { "CompanyCode", "CompanyName" },
                "@CompanyCode", objEAL.CompanyCode ?? "", "@CompanyName", objEAL.CompanyName ?? "", "@UserIdRef", objEAL.UserIdRef);
        }

        public DataSet SelectCustomRecords(clsCompanyEAL objEAL)
        {
            return GetDataSet("SELECT CompanyID, CompanyCode, CompanyName FROM Company WHERE " + UserScope("CompanyID", "Company") + " ORDER BY CompanyName", "@UserIdRef", objEAL.UserIdRef);
        }

        public DataTable SelectById(decimal companyId)
        {
            return GetTable("SELECT CompanyID, CompanyCode, CompanyName FROM Company WHERE CompanyID = @CompanyID", "@CompanyID", companyId);
        }

        /// <summary>Adds the company when its CompanyID is 0, else updates it.</summary>
        public void Save(clsCompanyEAL objEAL)
        {
            if (objEAL.CompanyID == 0)
            {
                Execute("INSERT INTO Company (CompanyCode, CompanyName) VALUES (@CompanyCode, @CompanyName)", "@CompanyCode", objEAL.CompanyCode, "@CompanyName", objEAL.CompanyName);
            }
            else
            {
                Execute("UPDATE Company SET CompanyCode = @CompanyCode, CompanyName = @CompanyName WHERE CompanyID = @CompanyID",
                    "@CompanyCode", objEAL.CompanyCode, "@CompanyName", objEAL.CompanyName, "@CompanyID", objEAL.CompanyID);
            }
        }

        /// <summary>Deletes a company that no department or employee uses; false when it is in use.</summary>
        public bool Delete(decimal companyId)
        {
            if (Convert.ToInt32(Scalar("SELECT (SELECT COUNT(*) FROM Department WHERE CompanyIdRef = @CompanyID) + (SELECT COUNT(*) FROM Employee WHERE CompanyIdRef = @CompanyID)", "@CompanyID", companyId)) > 0)
            {
                return false;
            }
            Execute("DELETE FROM UserCompany WHERE CompanyIdRef = @CompanyID; DELETE FROM Company WHERE CompanyID = @CompanyID", "@CompanyID", companyId);
            return true;
        }

        /// <summary>
        /// The clocking calculation dates of a company (0: the first one): the date its data is calculated up to,
        /// the date a run calculates up to (today) and whether that run is done, with the licence's registration date.
        /// </summary>
        public DataTable SelectLastCalculationDate(decimal companyId)
        {
            return GetTable("SELECT c.LastCalculationDate, CURDATE() AS NewLastCalculationDate, c.IsCalculationDone, (SELECT RegistrationDate FROM LicenseInfo LIMIT 1) AS RegistrationDate"
                + " FROM Company c WHERE @CompanyID = 0 OR c.CompanyID = @CompanyID ORDER BY c.CompanyID LIMIT 1", "@CompanyID", companyId);
        }

        /// <summary>Records that the clocking data is calculated up to the date.</summary>
        public void InsertLastCalculationDate(DateTime calculationDate)
        {
            Execute("UPDATE Company SET LastCalculationDate = @CalculationDate, IsCalculationDone = 1", "@CalculationDate", calculationDate);
        }
    }
}
