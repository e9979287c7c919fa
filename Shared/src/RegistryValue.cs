/*
 * Reads, writes and deletes values under HKEY_LOCAL_MACHINE through the registry view chosen at
 * construction. Each call opens the base key and subkey afresh and disposes both before returning,
 * so calls share no open handle. Read and ReadAsObject first call Exists and then open the key
 * again. ReadAsInt builds on ReadAsObject. A missing key or value gives false or null rather than
 * an exception.
 */
using Microsoft.Win32;

namespace Shared
{
    public class RegistryValue
    {
        /// <summary>
        /// Relative to HKEY_LOCAL_MACHINE; callers append a product's subkey name or enumerate the
        /// subkeys beneath it.
        /// </summary>
        public const string AddRemovePrograms_RegistryKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        
        /// <summary>
        /// Picks the 32-bit, 64-bit or default view; Registry32 on 64-bit Windows reaches the
        /// redirected 32-bit branch.
        /// </summary>
        readonly RegistryView registryView;
        
        public RegistryValue(RegistryView registryView = RegistryView.Default)
        {
            this.registryView = registryView;
        }

        /// <summary>
        /// True only when the key opens and GetValue returns non-null data for the name.
        /// </summary>
        public bool Exists(string registryKeyPath, string registryValueName)
        {
            bool exists = false;

            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            {
                using (RegistryKey key = baseKey.OpenSubKey(registryKeyPath, writable: false))
                {
                    if (key == null) return false; // key doesn't exist.
                    exists = key.GetValue(registryValueName) != null;
                }
            }

            return exists;
        }

        public void Delete(string registryKeyPath, string registryValueName)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            {
                using (RegistryKey key = baseKey.OpenSubKey(registryKeyPath, writable: true))
                {
                    if (key == null) return; // key doesn't exist.

                    // With throwOnMissingValue false, deleting an absent value does nothing.
                    key.DeleteValue(registryValueName, throwOnMissingValue: false);
                }
            }
        }

        public void Write(string registryKeyPath, string registryValueName, object registryValueData)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            {
                // CreateSubKey opens the key writable, creating every missing level of the path
                // first.
                using (RegistryKey key = baseKey.CreateSubKey(registryKeyPath))
                {
                    // SetValue picks the registry kind from the .NET type, e.g. an int is stored
                    // as DWORD and a string as REG_SZ.
                    key.SetValue(registryValueName, registryValueData);
                }
            }
        }

        public string Read(string registryKeyPath, string registryValueName)
        {
            string value = null;

            // Exists opens the key separately, so a value removed after this check makes GetValue
            // below return null and the method return null.
            if (!Exists(registryKeyPath, registryValueName)) return null;

            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            {
                using (RegistryKey key = baseKey.OpenSubKey(registryKeyPath, writable: false))
                {
                    if (key == null) return null; // key doesn't exist.

                    object registryValueData = key.GetValue(registryValueName);
                    // Only string data is returned; a DWORD holding 5 gives null here, not "5".
                    if (registryValueData is string)
                    {
                        value = registryValueData.ToString();
                    }
                }
            }

            return value;
        }

        public object ReadAsObject(string registryKeyPath, string registryValueName)
        {
            object value = null;

            if (!Exists(registryKeyPath, registryValueName)) return null;

            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            {
                using (RegistryKey key = baseKey.OpenSubKey(registryKeyPath, writable: false))
                {
                    if (key == null) return null; // key doesn't exist.
                    value = key.GetValue(registryValueName);
                }
            }

            return value;
        }

        public int? ReadAsInt(string registryKeyPath, string registryValueName)
        {
            int? value = null;

            object registryValueData = ReadAsObject(registryKeyPath, registryValueName);
            if (registryValueData == null) return value;

            // A DWORD comes back boxed as int; a QWORD (long) or a REG_SZ of "5" gives null.
            if (registryValueData is int)
            {
                value = (int)registryValueData;
            }

            return value;
        }

    }
}
