/// <summary>
/// Whether downloaded bundles are present.
/// </summary>
public static class API
{
    public static bool isHaveDownloadBundle = false;
}
