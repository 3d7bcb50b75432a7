using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Text;

namespace RestreamAPIWrapper
{
    /// <summary>
    /// Reads and writes values under full registry paths (HKEY_CURRENT_USER\...). Encrypted values are
    /// protected for the current user and kept as Base64 strings.
    /// </summary>
    public static class DVRShared
    {
        // Returns null when the value is absent.
        public static String GetEncryptedString(String keyPath, String valueName)
        {
            String stored = Registry.GetValue(keyPath, valueName, null) as String;
            if (stored == null)
            {
                return null;
            }

            Byte[] plain = ProtectedData.Unprotect(Convert.FromBase64String(stored), RestreamRestClient.Entropy, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(plain);
        }

        public static void SetEncryptedString(String keyPath, String valueName, String value)
        {
            Byte[] cipher = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), RestreamRestClient.Entropy, DataProtectionScope.CurrentUser);
            Registry.SetValue(keyPath, valueName, Convert.ToBase64String(cipher));
        }

        public static void SetString(String keyPath, String valueName, String value)
        {
            Registry.SetValue(keyPath, valueName, value);
        }
    }
}
