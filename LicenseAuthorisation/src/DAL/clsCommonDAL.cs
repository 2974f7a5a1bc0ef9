using System;
using System.Data;
using System.Globalization;
using System.IO;
using ExcelDataReader;

namespace DAL
{
    /// <summary>Reads the first sheet of an uploaded Excel workbook (.xls or .xlsx) as text cells.</summary>
    public static class clsCommonDAL
    {
        /// <summary>The sheet's rows, in columns Field0, Field1, ...; the first row is left out when it is a header.</summary>
        /// <summary>The sheet as it is, its first row included: the import reads its columns and, for a header row, their names.</summary>
        public static DataTable SelectExcelSheetSchema(string filePath, bool isFirstLineHeader)
        {
            return SelectExcelSheetData(filePath, false);
        }

        public static DataTable SelectExcelSheetData(string filePath, bool isFirstLineHeader)
        {
            DataTable dtData = new DataTable();
            using (FileStream stream = File.OpenRead(filePath))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                bool skip = isFirstLineHeader;
                while (reader.Read())
                {
                    if (skip)
                    {
                        skip = false;
                        continue;
                    }
                    while (dtData.Columns.Count < reader.FieldCount)
                    {
                        dtData.Columns.Add("Field" + dtData.Columns.Count);
                    }
                    DataRow row = dtData.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        object value = reader.GetValue(i);
                        row[i] = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(value, CultureInfo.InvariantCulture);
                    }
                    dtData.Rows.Add(row);
                }
            }
            return dtData;
        }
    }
}
