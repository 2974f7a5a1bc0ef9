/*
 * Converts values read from database fields, which may be null or DBNull, into typed .NET values,
 * and returns a default (empty string, zero, false or DateTime.MinValue) when no value is present.
 * The numeric converters turn blank text into zero, then try Convert, and if that throws they fall
 * back to TryParse on the trimmed text, which gives zero on failure. The date converters follow
 * the same pattern, with overloads that take a culture name or a Visual Basic DateFormat. ToObj
 * and dbAllowNull go the other way and map missing input to DBNull.Value for writing. All methods
 * are static and share no state.
 */
using System;

using Microsoft.VisualBasic;


namespace TAClientCommon
{
    public class clsCheckDBNull
    {
        /// <summary>
        /// Null and DBNull both give "", so a caller cannot tell a missing field from a stored
        /// empty string.
        /// </summary>
        public static string ToStr(object readField)
        {
            if (readField != null)
            {
                if (readField.GetType() != typeof(DBNull))
                {
                    return Convert.ToString(readField);
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        public static double ToDbl(object readField)
        {
            if (readField != null)
            {
                if (readField.GetType() != typeof(DBNull))
                {
                    if (readField.ToString().Trim().Length == 0)
                    {
                        return 0;
                    }

                    try
                    {
                        return Convert.ToDouble(readField);
                    }
                    catch
                    {
                        // Reached when Convert throws, for example on an object that does not
                        // implement IConvertible. TryParse sets the out value to 0 when it fails,
                        // so text such as "abc" returns 0 rather than throwing.
                        double dblTest = 0;
                        Double.TryParse(readField.ToString().Trim(), out dblTest);
                        return dblTest;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        public static decimal ToDecimal(object readField)
        {
            if (readField != null)
            {
                if (readField.GetType() != typeof(DBNull))
                {
                    if (readField.ToString().Trim().Length == 0)
                    {
                        return 0;
                    }

                    try
                    {
                        // Same pattern as ToDbl: Convert is tried first, and if it throws, the
                        // trimmed text goes to decimal.TryParse, which gives 0 on failure.
                        return Convert.ToDecimal(readField);
                    }
                    catch
                    {
                        decimal dblTest = 0;
                        decimal.TryParse(readField.ToString().Trim(), out dblTest);
                        return dblTest;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        public static long ToLong(object readField)
        {
            if (readField != null)
            {
                if (readField.GetType() != typeof(DBNull))
                {
                    if (readField.ToString().Trim().Length == 0)
                    {
                        return 0;
                    }

                    try
                    {
                        // Convert.ToInt64 rounds a double to the nearest even whole number, so 2.5
                        // becomes 2. A string such as "12.7" throws FormatException, and
                        // long.TryParse then rejects it too, so the result is 0. An out-of-range
                        // string such as "99999999999999999999" also ends as 0.
                        return Convert.ToInt64(readField) ;
                    }
                    catch
                    {
                        long lonTest = 0;
                        long.TryParse(readField.ToString().Trim(), out lonTest);
                        return lonTest;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }

        }

        public static bool ToBool(object readField)
        {
            if (readField != null)
            {
                if (readField.GetType() != typeof(DBNull))
                {
                    try
                    {
                    // Only an exactly empty string short-circuits to false. Whitespace text
                    // reaches Convert.ToBoolean, which throws, and the catch below then returns
                    // false.
                    if (readField.ToString() == string.Empty)
                        return false;
                    else
                        return Convert.ToBoolean(readField);
                    }
                    catch
                    {
                    bool blnTest = false;
                    // The fallback first accepts "true" or "false" in any case. Then it accepts
                    // integer text, where 0 is false and any other number is true. So "1" gives
                    // true, "0" gives false and "5" gives true, because Convert.ToBoolean rejects
                    // these strings but int.TryParse accepts them.
                    if (bool.TryParse(readField.ToString().Trim(), out blnTest))
                        return blnTest; 

                    int intTest = 0;
                    if (int.TryParse(readField.ToString().Trim(), out intTest))
                        return Convert.ToBoolean(intTest);

                    return false;
                }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        public static int ToInt(object readField)
        {
            if (readField != null)
            {
                if (readField.GetType() != typeof(DBNull))
                {
                    if (readField.ToString().Trim().Length == 0)
                    {
                        return 0;
                    }

                    try
                    {
                        // A double is rounded to the nearest even whole number, so 3.5 gives 4.
                        // The string "3.5" throws instead, and int.TryParse also rejects it, so
                        // the result is 0.
                        return Convert.ToInt32(readField);
                    }
                    catch
                    {
                        int intTest = 0;
                        int.TryParse(readField.ToString().Trim(), out intTest);
                        return intTest;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        public static short ToInt16(object readField)
        {
            if (readField != null)
            {
                if (readField.GetType() != typeof(DBNull))
                {
                    if (readField.ToString().Trim().Length == 0)
                    {
                        return 0;
                    }

                    try
                    {
                        // Values outside -32768 to 32767 overflow. For example, 40000 throws
                        // OverflowException, Int16.TryParse then fails, and the result is 0.
                        return Convert.ToInt16(readField);
                    }
                    catch
                    {
                        Int16 intTest = 0;
                        Int16.TryParse(readField.ToString().Trim(), out intTest);
                        return intTest;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        public static DateTime ToDateTime(object readField, int old)
        {
            if (readField != null)
            {
                if (readField.GetType() != typeof(DBNull))
                {
                    // Unlike the one-argument overload, there is no blank-text check. An empty
                    // string therefore makes Convert throw, and the failed TryParse below leaves
                    // DateTime.MinValue.
                    try
                    {
                        return Convert.ToDateTime(readField);
                    }
                    catch
                    {

                        DateTime dtTest = DateTime.MinValue;
                        DateTime.TryParse(readField.ToString().Trim(), out dtTest);

                        return dtTest;
                    }
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
            else
            {
                return DateTime.MinValue;
            }
        }
        public static DateTime ToDateTime(object readField)
        {
            if (readField != null)
            {
                // Both DBNull and text that converts to an empty string give DateTime.MinValue
                // without any parse attempt.
                if ((readField.GetType() != typeof(DBNull)) && (Convert.ToString(readField) != string.Empty))
                {
                    try
                    {
                        return Convert.ToDateTime(readField);
                    }
                    catch
                    {

                        DateTime dtTest = DateTime.MinValue;
                        DateTime.TryParse(readField.ToString().Trim(), out dtTest);

                        return dtTest;
                    }
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
            else
            {
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// A call with a single argument binds to the one-parameter overload above, because C#
        /// prefers candidates that need no omitted optional arguments. This overload therefore runs
        /// only when a culture name is passed explicitly.
        /// </summary>
        public static DateTime ToDateTime(object readField, string sCulture = "en-US")
        {
            if (readField != null)
            {
                if ((readField.GetType() != typeof(DBNull)) && (Convert.ToString(readField) != string.Empty))
                {
                    DateTime dates;
                    var culture = new System.Globalization.CultureInfo(sCulture);

                    try
                    {
                        // A DateTime value is used unchanged. Other values are parsed with the
                        // given culture, so "03/04/2020" under en-US is March 4.
                        dates = readField is DateTime ? (DateTime)readField : DateTime.Parse(ToStr(readField), culture);
                    }
                    catch (Exception)
                    {
                        // This fallback parses with the current culture and is not guarded. A
                        // value that neither culture can read throws out of this method, unlike
                        // the other overloads.
                        dates = DateTime.Parse(ToStr(readField));
                    }

                    // Round-trips the date through its default text in the culture, the short date
                    // plus the long time. Under en-US this drops fractions of a second, so
                    // 12:30:45.678 comes back as 12:30:45.
                    return Convert.ToDateTime(dates.ToString(System.Globalization.CultureInfo.GetCultureInfo(sCulture)), culture);
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
            else
            {
                return DateTime.MinValue;
            }
        }

        public static string ToTime24(object readField, string CurrentCulture = "en-US")
        {
            if (readField != null)
            {
                if ((readField.GetType() != typeof(DBNull)) && (readField.ToString() != string.Empty))
                {
                    var culture = new System.Globalization.CultureInfo(CurrentCulture);

                    try
                    {
                        // For a TimeSpan, only the hours, minutes and seconds are used, so any
                        // whole-day part is dropped. The result is 24-hour text, so 13:05:00 gives
                        // "13:05".
                        if (readField is TimeSpan)
                        {
                            TimeSpan ts = (TimeSpan)readField;
                            DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, ts.Hours, ts.Minutes, ts.Seconds);

                            return dt.ToString("HH:mm");
                        }
                        else
                        {

                            return Convert.ToDateTime(readField, culture).ToString("HH:mm");
                        }
                    }
                    catch
                    {
                        // Any conversion failure gives midnight text, the same result as a null or
                        // empty input.
                        return DateTime.MinValue.ToString("HH:mm");
                    }
                }
                else
                {
                    return DateTime.MinValue.ToString("HH:mm");
                }
            }
            else
            {
                return DateTime.MinValue.ToString("HH:mm");
            }
        }
        /// <summary>
        /// There is no try block here, so a value that cannot be converted to a date throws.
        /// </summary>
        public static DateTime ToDateTimeFormat(object readField, DateFormat dateFormat)
        {
            if (readField != null)
            {
                if (readField.GetType() != typeof(DBNull))
                {
                    if (dateFormat != DateFormat.GeneralDate)
                    {
                        // Formats the date as text with the named Visual Basic format and then
                        // parses it back. ShortDate therefore drops the time of day. ShortTime and
                        // LongTime keep only the time, and parsing that text supplies the current
                        // date.
                        return Convert.ToDateTime(Strings.FormatDateTime(Convert.ToDateTime(readField), dateFormat));
                    }
                    else
                    {
                        return Convert.ToDateTime(readField);
                    }
                }
                else
                {
                    return DateTime.MinValue;
                }

            }
            else
            {
                return DateTime.MinValue;
            }
        }
        public static Object ToObj(Object value)
        {
            // Information.IsDBNull is true for DBNull, so a DBNull value is returned as it is. A
            // null value becomes DBNull.Value, and any other value passes through unchanged.
            if (!Information.IsDBNull(value))
            {
                try
                {
                    if (value == null)
                        return DBNull.Value;
                }
                catch
                {
                }
                try
                {
                    if (value == null)
                        return DBNull.Value;
                }
                catch
                {
                }
            }
            return value;
        }

        /// <summary>
        /// Both null and "" become DBNull.Value. Whitespace-only text such as " " is returned
        /// unchanged.
        /// </summary>
        public static object dbAllowNull(string value)
        {
            if (value == null | string.IsNullOrEmpty(value))
                return DBNull.Value;

            return value;
        }
    }
}
