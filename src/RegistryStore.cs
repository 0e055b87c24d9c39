using Microsoft.Win32;

namespace VelviBex
{
    /// <summary>
    /// Named values kept under the plug-in's key of the current user's registry.
    /// </summary>
    public class RegistryStore
    {
        public const string KeyPath = @"Software\VelviBex";

        public object Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key == null ? null : key.GetValue(name);
            }
        }

        public void Write(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value);
            }
        }
    }
}
