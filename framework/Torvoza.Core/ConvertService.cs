/*
 * Converts loosely typed values such as database cells into bool, string, int, decimal and
 * DateTime. ConvertToInt and ConvertToBool build on ConvertToDecimal and ConvertToString. Strings
 * are tried in the current culture first, then in the invariant one.
 */
using System;
using System.Globalization;

namespace Torvoza.Core
{
    /// <summary>
    /// Lenient conversions: null, DBNull, blank and unreadable values give the type's default.
    /// </summary>
    public static class ConvertService
    {
        private static bool IsBlank(object value)
        {
            // Whitespace-only strings count as blank here, while ConvertToString keeps them as
            // they are.
            return value == null || value is DBNull || (value is string && ((string)value).Trim().Length == 0);
        }

        /// <summary>
        /// True for true, "1", "True"/"true" (and any number 1).
        /// </summary>
        public static bool ConvertToBool(object value)
        {
            if (value is bool) return (bool)value;
            string text = ConvertToString(value).Trim();
            // Other text, such as "2" or "yes", gives false.
            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public static string ConvertToString(object value)
        {
            return value == null || value is DBNull ? "" : value.ToString();
        }

        /// <summary>
        /// The whole part of the number (3.7 gives 3).
        /// </summary>
        public static int ConvertToInt(object value)
        {
            if (value is int) return (int)value;
            decimal d = ConvertToDecimal(value);
            // Values outside the int range give 0 rather than a clamped value; e.g. "3000000000"
            // gives 0, and -3.7 gives -3.
            return d > int.MaxValue || d < int.MinValue ? 0 : (int)decimal.Truncate(d);
        }

        public static decimal ConvertToDecimal(object value)
        {
            if (IsBlank(value)) return 0m;
            if (value is bool) return (bool)value ? 1m : 0m;
            if (value is string)
            {
                decimal d;
                string text = ((string)value).Trim();
                // NumberStyles.Any accepts currency symbols, thousands separators and exponents.
                // The invariant retry reads a dot decimal where the current culture expects a
                // comma.
                if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out d)
                    || decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out d)) return d;
                return 0m;
            }
            // Overflow, e.g. a double beyond the decimal range, and types with no decimal
            // conversion give 0 instead of throwing.
            try
            {
                return value is IConvertible && !(value is DateTime) ? Convert.ToDecimal(value, CultureInfo.InvariantCulture) : 0m;
            }
            catch (Exception ex) when (ex is OverflowException || ex is InvalidCastException)
            {
                return 0m;
            }
        }

        public static DateTime ConvertToDateTime(object value)
        {
            if (value is DateTime) return (DateTime)value;
            if (IsBlank(value)) return default(DateTime);
            DateTime d;
            string text = value.ToString().Trim();
            // Unreadable text gives default(DateTime) rather than an exception.
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return default(DateTime);
        }
    }
}
