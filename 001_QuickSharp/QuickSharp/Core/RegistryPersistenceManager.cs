/*
 * Reads and writes the settings of one name as values of a single key under the current user's
 * Software\QuickSharp branch. Each call opens the key afresh and closes it again, so two managers
 * of the same name see each other's writes at once. Reads return the given default when the key or
 * value is missing or has another type, and writes create the key on first use. Booleans are
 * stored as DWORD 0 or 1.
 */
namespace QuickSharp.Core
{
    using Microsoft.Win32;

    /// <summary>
    /// Keeps the settings of one name under HKEY_CURRENT_USER\Software\QuickSharp\name (under
    /// Mono, its file store).
    /// </summary>
    public class RegistryPersistenceManager : IPersistenceManager
    {
        private string _keyPath;

        public RegistryPersistenceManager(string name)
        {
            // The path is relative to HKEY_CURRENT_USER, so the name "Tests.x" gives
            // Software\QuickSharp\Tests.x.
            _keyPath = @"Software\QuickSharp\" + name;
        }

        public int ReadInt(string key, int defaultValue)
        {
            object value = Read(key);
            // A DWORD comes back as a boxed int, and a string or missing value yields
            // defaultValue.
            return value is int ? (int)value : defaultValue;
        }

        public void WriteInt(string key, int value)
        {
            Write(key, value, RegistryValueKind.DWord);
        }

        public bool ReadBoolean(string key, bool defaultValue)
        {
            object value = Read(key);
            // Any non-zero DWORD reads as true, not only the 1 that WriteBoolean stores.
            return value is int ? (int)value != 0 : defaultValue;
        }

        public void WriteBoolean(string key, bool value)
        {
            Write(key, value ? 1 : 0, RegistryValueKind.DWord);
        }

        public string ReadString(string key, string defaultValue)
        {
            string value = Read(key) as string;
            // Values that are not strings, such as a DWORD, read as missing.
            return value ?? defaultValue;
        }

        public void WriteString(string key, string value)
        {
            Write(key, value, RegistryValueKind.String);
        }

        private object Read(string key)
        {
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(_keyPath))
            {
                // OpenSubKey gives null when the key has never been written, so reading creates
                // nothing.
                return registryKey == null ? null : registryKey.GetValue(key);
            }
        }

        private void Write(string key, object value, RegistryValueKind kind)
        {
            // CreateSubKey opens the key, creating it and any missing parents, and opens it
            // writable, which SetValue needs.
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(_keyPath))
            {
                registryKey.SetValue(key, value, kind);
            }
        }
    }
}
