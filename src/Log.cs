/*
 * Keeps a setup or uninstall log in one static StreamWriter that every method shares. Start must
 * run first: it creates the file and records the version, current directory and some environment
 * values. Write, WriteEnv and Err then append lines, and End closes the writer. Until Start sets
 * the writer, writes do nothing.
 */
using System;
using System.IO;

namespace TouchpointSetup
{
    public class Log
    {
        private static StreamWriter logfile;

        public static void Start(bool uninstallMode)
        {
            string logfolder = uninstallMode
                ? Environment.ExpandEnvironmentVariables("%TEMP%")
                : Setup.InstallDir; 
            Directory.CreateDirectory(logfolder);
            logfile = File.CreateText(Path.Combine(logfolder, $"Print Server-setup-{DateTime.Now:yyMMddhhmm}.log"));
            Write(uninstallMode ? "Begin Uninstall" : "Begin Setup");
            Write("Version=" + Setup.CurrentVersion);
            Write("Current Directory=" + Environment.CurrentDirectory);
            WriteEnv("COMPUTERNAME");
            WriteEnv("USERDOMAIN");
            WriteEnv("USERDNSDOMAIN");
            WriteEnv("USERNAME");
            WriteEnv("LOGONSERVER");
            WriteEnv("JAVA_HOME");
        }

        public static void WriteEnv(string name)
        {
            Write(name + "=" + Environment.GetEnvironmentVariable(name));
        }

        public static void Write(object message)
        {
            try
            {
                // A null message formats to empty and is dropped like whitespace, so Err writes
                // nothing for a null StackTrace.
                string s = string.Format("{0}", message).Trim();
                // Each line is a sortable timestamp, a tab, then the trimmed text.
                if (s.Length > 0)
                    logfile?.WriteLine(string.Format("{0:s}\t{1}", DateTime.Now, s));
            }
            catch
            {
            }
            finally
            {
                // Flushing on every call keeps the file current if setup stops partway.
                logfile?.Flush();
            }
        }

        public static void End()
        {
            Write("End Setup");
            try
            {
                logfile?.Flush();
                logfile?.Close();
            }
            catch
            {
            }
        }

        public static void Err(Exception e)
        {
            Write(e.Message);
            Write(e.StackTrace);
        }
    }
}
