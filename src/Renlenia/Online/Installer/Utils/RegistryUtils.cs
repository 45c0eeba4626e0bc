using Microsoft.Win32;

namespace Renlenia.Online.Installer.Utils
{
    /// <summary>
    /// Keeps the user's unique id as the value UserUniqueId under HKEY_CURRENT_USER\Software\Renlenia.
    /// </summary>
    public static class RegistryUtils
    {
        private const string KeyPath = @"Software\Renlenia";

        private const string UserUniqueIdName = "UserUniqueId";

        /// <summary>
        /// Returns null when the key or the value is absent.
        /// </summary>
        public static string GetUserUniqueId()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key?.GetValue(UserUniqueIdName) as string;
            }
        }

        public static void SetUserUniqueId(string uid)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(UserUniqueIdName, uid);
            }
        }
    }
}
