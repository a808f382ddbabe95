using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GartaRio.Utils
{
    public class RegistryAPI
    {
        public static readonly IntPtr HKEY_CLASSES_ROOT = new IntPtr(unchecked((int)0x80000000));
        public static readonly IntPtr HKEY_CURRENT_USER = new IntPtr(unchecked((int)0x80000001));
        public static readonly IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((int)0x80000002));
        public static readonly IntPtr HKEY_USERS = new IntPtr(unchecked((int)0x80000003));
        public static readonly IntPtr HKEY_PERFORMANCE_DATA = new IntPtr(unchecked((int)0x80000004));
        public static readonly IntPtr HKEY_CURRENT_CONFIG = new IntPtr(unchecked((int)0x80000005));
        public static readonly IntPtr HKEY_DYN_DATA = new IntPtr(unchecked((int)0x80000006));
        public const int KEY_READ = 0x20019;
        public const int KEY_WRITE = 0x20006;

        public const int KEY_QUERY_VALUE = 0x0001;
        public const int KEY_SET_VALUE = 0x0002;

        public const int KEY_WOW64_64KEY = 0x0100;
        public const int KEY_WOW64_32KEY = 0x0200;

        public const int REG_NONE = 0;                   // No value type
        public const int REG_SZ = 1;                   // Unicode nul terminated string
        public const int REG_EXPAND_SZ = 2;                   // Unicode nul terminated string
                                                               // (with environment variable references)
        public const int REG_BINARY = 3;                   // Free form binary
        public const int REG_DWORD = 4;                   // 32-bit number
        public const int REG_DWORD_BIG_ENDIAN = 5;                   // 32-bit number
        public const int REG_LINK = 6;                   // Symbolic Link (unicode)
        public const int REG_MULTI_SZ = 7;                   // Multiple Unicode strings
        public const int REG_RESOURCE_LIST = 8;                   // Resource list in the resource map
        public const int REG_FULL_RESOURCE_DESCRIPTOR = 9;                   // Resource list in the hardware description
        public const int REG_RESOURCE_REQUIREMENTS_LIST = 10;
        public const int REG_QWORD = 11;                   // 64-bit number


        [DllImport("Advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegOpenKeyEx(IntPtr hKey, [In] string lpSubKey, [In] int ulOptions, [In]  int samDesired, [Out] out IntPtr phkResult);


        [DllImport("Advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegQueryValueEx(IntPtr hKey, [In] string lpValueName, IntPtr lpReserved, IntPtr type, IntPtr data, ref int dataSize);

        [DllImport("Advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegQueryValueEx(IntPtr hKey, [In] string lpValueName, IntPtr lpReserved, out int lpType, [Out] byte[] lpData, ref int lpcbData);

        [DllImport("advapi32.dll")]
        private static extern int RegCloseKey(System.IntPtr hKey);

        public static string GetKeyStringValue(IntPtr hRootKey, string subKey, string valueName)
        {
            string value = "";
            int dataSize = 0;
            IntPtr hKey;

            if (RegOpenKeyEx(hRootKey, subKey, 0, KEY_READ | KEY_WOW64_64KEY, out hKey) == 0)
            {
                if (RegQueryValueEx(hKey, valueName, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, ref dataSize) == 0)
                {
                    int ptype = 0;
                    byte[] data = new byte[dataSize * 2];
                    if (RegQueryValueEx(hKey, valueName, IntPtr.Zero, out ptype, data, ref dataSize) == 0)
                        value = Encoding.Unicode.GetString(data, 0, dataSize).TrimEnd('\0'); // cut the nul terminator

                }
                RegCloseKey(hKey);
            }

            return value;
        }
    }
}
