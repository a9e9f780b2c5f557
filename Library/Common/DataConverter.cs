using System;
using System.Text.RegularExpressions;

namespace EvreTix.Common
{
    public static class DataConverter
    {
        /// <summary>The value as an int; 0 when it is empty or not a number.</summary>
        public static int CLng(object input)
        {
            if (input == null || input == DBNull.Value)
                return 0;
            int i;
            if (int.TryParse(input.ToString().Trim(), out i))
                return i;
            double d;
            if (double.TryParse(input.ToString().Trim(), out d) && d < int.MaxValue && d > int.MinValue)
                return (int)Math.Round(d);
            return 0;
        }

        public static double CDouble(object input)
        {
            double d;
            if (input == null || input == DBNull.Value || !double.TryParse(input.ToString().Trim(), out d))
                return 0;
            return d;
        }
    }

    public static class DataConvert
    {
        public static int CLng(object input)
        {
            return DataConverter.CLng(input);
        }

        public static double CDouble(object input)
        {
            return DataConverter.CDouble(input);
        }
    }

    public static class DataValidator
    {
        public static bool IsEmail(string input)
        {
            return !string.IsNullOrEmpty(input) && Regex.IsMatch(input.Trim(), @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }

        public static bool IsNumber(string input)
        {
            return !string.IsNullOrEmpty(input) && Regex.IsMatch(input.Trim(), @"^\d+$");
        }
    }
}
