using System.Data;

namespace DAL
{
    public class ApplicationSettingssDAL : clsDALBase
    {
        /// <summary>Languages offered at sign-in, filtered by IsActive (1 = active ones).</summary>
        public DataTable SelectLanguages(int isActive)
        {
            return GetTable("SELECT LanguageCode, LanguageDescpription FROM Languages WHERE IsActive = @IsActive ORDER BY LanguageDescpription", "@IsActive", isActive);
        }
    }
}
