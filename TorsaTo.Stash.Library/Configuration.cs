/*
 * Exposes one read-only folder path for plan files, built once by the static constructor from the
 * user's Personal folder.
 */
using System;

namespace TorsaTo.Stash.Library
{
    public class Configuration
    {
        private static string s_DataStorePath;

        private Configuration()
        {
            /* Prevent instantiation */
        }

        static Configuration()
        {
            // The trailing backslash lets callers append a file name directly.
            s_DataStorePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Stash Files\Financial Plans\";
        }

        public static string DataStorePath
        {
            get
            {
                return s_DataStorePath;
            }
        }
    }
}
