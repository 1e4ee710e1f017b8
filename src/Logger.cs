using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The radio work's log: each line, with its time, goes to the trace and to a log file named after the
/// program in the temporary folder. Safe from worker threads.
/// </summary>
public static class Logger
{
    private static readonly object sync = new object();
    private static readonly string path = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".log");

    public static void Write(string message)
    {
        string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + message;
        lock (sync)
        {
            Trace.WriteLine(line);
            try
            {
                File.AppendAllText(path, line + Environment.NewLine);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }

    /// <summary>Marks the step logged last as done.</summary>
    public static void Success()
    {
        Write(bool.TrueString);
    }

    /// <summary>Marks the step logged last as failed.</summary>
    public static void Failure()
    {
        Write(bool.FalseString);
    }

    /// <summary>Marks the end of a whole write to the radio.</summary>
    public static void Finish()
    {
        Write(new string('-', 40));
    }
}
