/*
 * Copies a raw data resource of the running executable into a managed byte array by its numeric
 * id, through the Win32 steps of find, size, load, lock and then copy.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace WizardInstaller.ResourceExtractor
{
    /// <summary>
    /// Reads the raw data resources (RT_RCDATA) that the running installer executable carries.
    /// </summary>
    class ResourceManager
    {
        /// <summary>
        /// Win32's numeric resource type for raw application data, passed as an integer id rather
        /// than a name.
        /// </summary>
        private const int RT_RCDATA = 10;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr FindResource(IntPtr hModule, IntPtr lpName, IntPtr lpType);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

        [DllImport("kernel32.dll")]
        private static extern IntPtr LockResource(IntPtr hResData);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint SizeofResource(IntPtr hModule, IntPtr hResInfo);

        public static byte[] GetResourceFromCurrentExecutable(IntPtr id)
        {
            // A null module name gives the executable that started the process.
            IntPtr module = GetModuleHandle(null);
            IntPtr resourceInfo = FindResource(module, id, new IntPtr(RT_RCDATA));
            // Only a failed lookup becomes an exception, carrying the Win32 error that
            // SetLastError lets GetLastWin32Error read.
            if (resourceInfo == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // The array is sized from SizeofResource first, so Marshal.Copy reads exactly that
            // many bytes from the locked resource memory.
            byte[] resource = new byte[SizeofResource(module, resourceInfo)];
            Marshal.Copy(LockResource(LoadResource(module, resourceInfo)), resource, 0, resource.Length);
            return resource;
        }
    }
}
