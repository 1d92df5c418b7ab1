using UnityEngine;

/// <summary>
/// Global debug-log switch with warning and error helpers.
/// </summary>
public static class CPrint
{
    public static bool isPrint = false;

    public static void printWarning(string msg)
    {
        Debug.LogWarning(msg);
    }

    public static void printError(string msg)
    {
        Debug.LogError(msg);
    }
}
