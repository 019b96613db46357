/*
 * Holds shared install settings: a reassignable install directory under Program Files and the
 * running assembly's version string.
 */
using System;
using System.IO;

namespace TouchpointSetup
{
    public class Setup
    {
        public static string InstallDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Print Server");
        public static string CurrentVersion = typeof(Setup).Assembly.GetName().Version.ToString();
    }
}
