using System;

/// <summary>
/// Log file names and traffic statistics.
/// </summary>
public static class GameLog
{
    /// <summary>
    /// Bytes sent (dir 1) and received (other dirs) so far.
    /// </summary>
    public static long flowSend;
    public static long flowReceive;

    public static string GetLogFileName(string prefix)
    {
        return prefix + DateTime.Now.ToString("yyyyMMdd") + ".txt";
    }

    public static void Log_Flow(string tag, int act, int dir, int len)
    {
        if (dir == 1)
        {
            System.Threading.Interlocked.Add(ref flowSend, len);
        }
        else
        {
            System.Threading.Interlocked.Add(ref flowReceive, len);
        }
    }
}
