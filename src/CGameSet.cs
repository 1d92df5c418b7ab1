using System.IO;

/// <summary>
/// The writable resource root (log files go here).
/// </summary>
public static class CGameSet
{
    public static string resFullPath = Path.Combine(Path.GetTempPath(), "GameRes");
}
