// Stand-in for Lorvomex Common (ERP platform): extensions of Lorvomex.Common.SecureStringExtensions.
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Lorvomex.Common.SecureStringExtensions
{
    public static class SecureStringExtension
    {
        public static SecureString ToSecureString(this string value)
        {
            var secure = new SecureString();
            foreach (var c in value ?? string.Empty)
                secure.AppendChar(c);
            secure.MakeReadOnly();
            return secure;
        }

        public static string SecureStringToString(this SecureString value)
        {
            if (value == null)
                return null;
            var ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }
    }
}
