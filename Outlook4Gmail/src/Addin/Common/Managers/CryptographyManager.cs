using System;
using System.Security.Cryptography;
using System.Text;

namespace Addin.Common.Managers
{
    /// <summary>
    /// Encrypts passwords for the current user, as base64 text for Settings.xml. Null and empty
    /// strings pass through unchanged both ways.
    /// </summary>
    public static class CryptographyManager
    {
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
