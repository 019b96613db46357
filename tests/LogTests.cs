/*
 * Checks the setup log end to end: each test runs a job between Log.Start and Log.End, then reads
 * the first matching log file from a fresh temporary folder. Setup runs point the install
 * directory there, uninstall runs point TEMP there, and each line is a timestamp, a tab and the
 * text.
 */
using System;
using System.IO;
using TouchpointSetup;
using Xunit;

public class LogTests
{
    private static string[] Run(bool uninstall, Action job)
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "log");
        if (uninstall)
            Environment.SetEnvironmentVariable("TEMP", dir);
        else
            Setup.InstallDir = dir;
        Log.Start(uninstall);
        job();
        Log.End();
        string path = Directory.GetFiles(dir, "Print Server-setup-*.log")[0];
        // Opening with FileShare.None throws if Log.End left the file open, which fails the test.
        new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        return File.ReadAllLines(path);
    }

    private static string Text(string line)
    {
        return line.Split('\t')[1];
    }

    [Fact]
    public void SetupLogBeginsInInstallDir()
    {
        Environment.SetEnvironmentVariable("COMPUTERNAME", "pc");
        string[] lines = Run(false, () => { });
        Assert.Equal("Begin Setup", Text(lines[0]));
        Assert.Equal("Version=1.0.0.0", Text(lines[1]));
        Assert.Equal("COMPUTERNAME=pc", Text(lines[3]));
    }

    [Fact]
    public void UninstallLogBeginsInTemp()
    {
        Assert.Equal("Begin Uninstall", Text(Run(true, () => { })[0]));
    }

    [Fact]
    public void WriteTimestampsTrimmedLinesAndSkipsBlank()
    {
        string[] lines = Run(false, () => { Log.Write("  hello \n"); Log.Write(" "); });
        // End Setup is last, so the blank write added no line and trimmed hello sits second to
        // last.
        Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d\thello$", lines[^2]);
    }

    [Fact]
    public void ErrWritesMessageThenStackTrace()
    {
        string[] lines = Run(false, () =>
        {
            try
            {
                throw new InvalidOperationException("boom");
            }
            catch (Exception e)
            {
                Log.Err(e);
            }
        });
        // The message comes third from last, and the stack trace line before End Setup names this
        // test.
        Assert.Equal("boom", Text(lines[^3]));
        Assert.Contains("ErrWritesMessageThenStackTrace", Text(lines[^2]));
    }

    [Fact]
    public void EndWritesEndSetupAndClosesFile()
    {
        string[] lines = Run(false, () => { });
        Assert.Equal("End Setup", Text(lines[^1]));
    }
}
