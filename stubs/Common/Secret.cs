// Stand-in for Obrabex.Common.Crypto's Secret (outside code that can't be had here): holds a
// password as a SecureString and clears it on Dispose.
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Obrabex.Common.Crypto
{
    public sealed class Secret : IDisposable
    {
        private readonly SecureString _value;

        private Secret(SecureString value)
        {
            _value = value;
        }

        /// <summary>
        /// Makes a secret holding the given text.
        /// </summary>
        public static Secret FromString(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            var secure = new SecureString();
            foreach (char c in value)
                secure.AppendChar(c);
            secure.MakeReadOnly();
            return new Secret(secure);
        }

        /// <summary>
        /// The text, for the stand-ins that must send it.
        /// </summary>
        internal string Reveal()
        {
            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(_value);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }

        public void Dispose()
        {
            _value.Dispose();
        }
    }
}
