/*
 * Reads, writes and deletes single values under HKEY_LOCAL_MACHINE through the registry view
 * chosen at construction. Each call opens and disposes its own base key and subkey, so no handle
 * outlives a method. Read and ReadAsObject first check Exists and then reopen the key to fetch the
 * data, and ReadAsInt builds on ReadAsObject. A missing key or value gives false or null rather
 * than an exception, except in Write, which creates the key path when it is absent.
 */
using Microsoft.Win32;

namespace Shared
{
    public class RegistryValue
    {
        public const string AddRemovePrograms_RegistryKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// Registry32 maps to the 32-bit (WOW6432Node) view on 64-bit Windows, while Default
        /// follows the bitness of the running process.
        /// </summary>
        private readonly RegistryView registryView;

        public RegistryValue(RegistryView registryView = RegistryView.Default)
        {
            this.registryView = registryView;
        }

        public bool Exists(string registryKeyPath, string registryValueName)
        {
            bool ret = false;

            using (RegistryKey registryKey_HKLM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            using (RegistryKey registryKey_SOFTWARE = registryKey_HKLM.OpenSubKey(registryKeyPath, writable: false))
            {
                if (registryKey_SOFTWARE == null)
                {
                    return false;
                }

                ret = registryKey_SOFTWARE.GetValue(registryValueName) != null;
            }

            return ret;
        }

        /// <summary>
        /// The key must be opened writable for DeleteValue. Passing false as the second argument
        /// means a missing value is ignored instead of throwing, and a missing key returns early.
        /// </summary>
        public void Delete(string registryKeyPath, string registryValueName)
        {
            using (RegistryKey registryKey_HKLM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            using (RegistryKey registryKey_SOFTWARE = registryKey_HKLM.OpenSubKey(registryKeyPath, writable: true))
            {
                if (registryKey_SOFTWARE == null)
                {
                    return;
                }

                // If the registry key has subkeys or if its values are protected by access control list (ACL), only 
                // the values within the key are deleted. Subkeys and ACLs are left intact.

                registryKey_SOFTWARE.DeleteValue(registryValueName, false);
            }
        }

        /// <summary>
        /// CreateSubKey opens the key for writing and creates any missing parts of the path, so the
        /// key need not exist beforehand. SetValue infers the registry type from the data: an int
        /// is stored as a DWORD and a string as a string value.
        /// </summary>
        public void Write(string registryKeyPath, string registryValueName, object registryValueData)
        {
            using (RegistryKey registryKey_HKLM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            using (RegistryKey registryKey_SOFTWARE = registryKey_HKLM.CreateSubKey(registryKeyPath))
            {
                registryKey_SOFTWARE.SetValue(registryValueName, registryValueData);
            }
        }

        public string Read(string registryKeyPath, string registryValueName)
        {
            string ret = null;

            if (!Exists(registryKeyPath, registryValueName))
            {
                return null;
            }

            using (RegistryKey registryKey_HKLM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            using (RegistryKey registryKey_SOFTWARE = registryKey_HKLM.OpenSubKey(registryKeyPath, writable: false))
            {
                if (registryKey_SOFTWARE == null)
                {
                    return null;
                }

                object value = registryKey_SOFTWARE.GetValue(registryValueName);
                // Only string data is returned. A DWORD comes back as int and a multi-string as
                // string[], so both give null here.
                if (value is string)
                {
                    ret = value.ToString();
                }
            }

            return ret;
        }

        public object ReadAsObject(string registryKeyPath, string registryValueName)
        {
            object ret = null;

            if (!Exists(registryKeyPath, registryValueName))
            {
                return null;
            }

            using (RegistryKey registryKey_HKLM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            using (RegistryKey registryKey_SOFTWARE = registryKey_HKLM.OpenSubKey(registryKeyPath, writable: false))
            {
                if (registryKey_SOFTWARE == null)
                {
                    return null;
                }

                ret = registryKey_SOFTWARE.GetValue(registryValueName);
            }

            return ret;
        }

        public int? ReadAsInt(string registryKeyPath, string registryValueName)
        {
            int? ret = null;

            object value = ReadAsObject(registryKeyPath, registryValueName);
            if (value == null)
            {
                return ret;
            }

            // A DWORD value is boxed as int, but a QWORD comes back as long and therefore yields
            // null.
            if (value is int)
            {
                ret = (int)value;
            }

            return ret;
        }
    }
}
