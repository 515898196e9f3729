/*
 * Converts strings to and from Base64 through their UTF-8 bytes; Decode never throws, and returns
 * an empty string for null, empty or malformed input after passing any exception to Logger.
 */
using System;
using System.Text;

namespace JalvaDor
{
    public static class Base64
    {
        /// <summary>
        /// Encode string to Base64
        /// </summary>
        /// <param name="stringToEncode">String to encode</param>
        /// <returns>Encoded Base64 string</returns>
        public static string Encode(string stringToEncode)
        {
            var encodedBytes = Encoding.UTF8.GetBytes(stringToEncode);
            return Convert.ToBase64String(encodedBytes);
        }

        public static string Decode(string stringEncoded)
        {
            // Starting from an empty string means a failed decode still returns "" rather than
            // null.
            object result = string.Empty;
            if (String.IsNullOrEmpty(stringEncoded)) return result as string;

            try
            {
                // Throws FormatException on a bad length or bad characters, which is caught below;
                // for example "aGk=" yields "hi".
                byte[] rawData = Convert.FromBase64String(stringEncoded);
                if (rawData != null)
                    result = Encoding.UTF8.GetString(rawData);
            }
            catch (Exception e)
            {
                Logger.WriteEntry(e);
            }
            return result as string;
        }
    }
}
