using System;
using System.Data;

namespace EAL
{
    /// <summary>An entity that can be filled from the first row of a table: each property from the column of its name.</summary>
    public abstract class clsEALBase
    {
        protected clsEALBase()
        {
        }

        protected clsEALBase(DataTable dt)
        {
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            foreach (System.Reflection.PropertyInfo property in GetType().GetProperties())
            {
                if (dt.Columns.Contains(property.Name) && dt.Rows[0][property.Name] != DBNull.Value)
                {
                    property.SetValue(this, Convert.ChangeType(dt.Rows[0][property.Name], Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType), null);
                }
            }
        }
    }
}
