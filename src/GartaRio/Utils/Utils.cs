using System;

namespace GartaRio.Utils
{
    class Utils
    {
        public static string formatFilePath(string filePath, int maxAllowedLength)
        {
            int halfDesiredLength = maxAllowedLength / 2;

            filePath = filePath.Replace("\n", "");
            filePath = filePath.Replace("\t", "");
            filePath = filePath.Replace("\r", "");
            string ret = filePath;

            if (filePath.Length > maxAllowedLength)
            {
                ret = filePath.Substring(0, halfDesiredLength) +
                      "..." +
                      filePath.Substring((filePath.Length - (halfDesiredLength)), halfDesiredLength);
            }

            return ret;
        }

        public static string formatStringSuffix(string str, int maxAllowedLength)
        {

            string ret = str;

            if (ret.Length > maxAllowedLength)
            {
                ret = str.Substring(0, maxAllowedLength);
                ret += "...";
            }

            return ret;
        }
    }
}
