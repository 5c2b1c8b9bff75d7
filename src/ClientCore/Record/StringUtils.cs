using System;
using System.Text;

namespace ClientCore
{
    public static class StringUtils
    {
        /// <summary>
        /// The saved record's encoding of a number (currencies, stamina): the number's four bytes,
        /// little-endian, in Base64. "0" and other plain digits are not Base64 of four bytes.
        /// </summary>
        public static string IntToBase64String(int value)
        {
            return Convert.ToBase64String(BitConverter.GetBytes(value));
        }

        /// <summary>Reads a number written by IntToBase64String. Text that is not such a number reads as 0.</summary>
        public static int Base64StringToInt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return 0;
            try
            {
                byte[] bytes = Convert.FromBase64String(text);
                return bytes.Length == 4 ? BitConverter.ToInt32(bytes, 0) : 0;
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        /// <summary>Joins the parts into one string.</summary>
        public static string LinkText(params object[] parts)
        {
            var builder = new StringBuilder();
            foreach (object part in parts)
                builder.Append(part);
            return builder.ToString();
        }
    }
}
