// Stand-in for Obrabex.Sdx.Common's UserLoginToken (outside code that can't be had here): the
// remembered sign-in token is a file, by default Obrabex/Sdx/login.token under the user's
// application-data folder; the environment variable OBRABEX_LOGIN_TOKEN names another file.
using System;
using System.IO;

namespace Obrabex.Sdx.Common
{
    public static class UserLoginToken
    {
        private static string TokenFile
        {
            get
            {
                var file = Environment.GetEnvironmentVariable("OBRABEX_LOGIN_TOKEN");
                if (!string.IsNullOrEmpty(file))
                    return file;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obrabex", "Sdx", "login.token");
            }
        }

        /// <summary>
        /// Removes the remembered sign-in token.
        /// </summary>
        public static void Delete()
        {
            if (File.Exists(TokenFile))
                File.Delete(TokenFile);
        }
    }
}
