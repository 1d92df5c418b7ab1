using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Helpers: hex text, http-to-https, host, log files, time stamps, file bytes, instances and children.
/// </summary>
public static class CTools
{
    public enum FileExtension
    {
        UNKNOWN,
        JPG,
        PNG,
        GIF,
        BMP,
    }

    static readonly object logLock = new object();

    public static string IntTo0xStr(int value)
    {
        return "0x" + value.ToString("X");
    }

    /// <summary>
    /// Only iOS demands https; elsewhere the URL stays as given.
    /// </summary>
    public static string HttpToHttps(string url)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer && url != null && url.StartsWith("http://"))
        {
            return "https://" + url.Substring("http://".Length);
        }
        return url;
    }

    /// <summary>
    /// The host part of a URL or address: without scheme, path and port.
    /// </summary>
    public static string GetHost(string url)
    {
        string host = url;
        int i = host.IndexOf("://");
        if (i >= 0)
        {
            host = host.Substring(i + 3);
        }
        i = host.IndexOf('/');
        if (i >= 0)
        {
            host = host.Substring(0, i);
        }
        if (host.StartsWith("["))
        {
            host = host.Substring(0, host.IndexOf(']') + 1);
        }
        else if (host.IndexOf(':') >= 0 && host.IndexOf(':') == host.LastIndexOf(':'))
        {
            host = host.Substring(0, host.IndexOf(':'));
        }
        return host;
    }

    /// <summary>
    /// Writes one time-stamped line to dir/fileName, appending when append is true.
    /// </summary>
    public static void writeLog(string dir, string fileName, string content, bool append)
    {
        try
        {
            lock (logLock)
            {
                Directory.CreateDirectory(dir);
                string line = getCurrentDateTimeStr() + " " + content + Environment.NewLine;
                string path = Path.Combine(dir, fileName);
                if (append)
                {
                    File.AppendAllText(path, line);
                }
                else
                {
                    File.WriteAllText(path, line);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("CTools.writeLog " + e.Message);
        }
    }

    public static string getCurrentDateTimeStr()
    {
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
    }

    /// <summary>
    /// The file's bytes, or null when it cannot be read.
    /// </summary>
    public static byte[] readFileToBytes(string path)
    {
        try
        {
            return File.ReadAllBytes(path);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static void writeFileFromBytes(byte[] data, string path)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllBytes(path, data);
    }

    /// <summary>
    /// The image type named by the path's extension.
    /// </summary>
    public static FileExtension CheckFileExtension(string path)
    {
        switch (Path.GetExtension(path).ToLowerInvariant())
        {
            case ".jpg":
            case ".jpeg":
                return FileExtension.JPG;
            case ".png":
                return FileExtension.PNG;
            case ".gif":
                return FileExtension.GIF;
            case ".bmp":
                return FileExtension.BMP;
        }
        return FileExtension.UNKNOWN;
    }

    /// <summary>
    /// A new instance of the prefab at the Resources path.
    /// </summary>
    public static GameObject makeInstance(string resource)
    {
        return UnityEngine.Object.Instantiate(Resources.Load(resource)) as GameObject;
    }

    /// <summary>
    /// Destroys every child of go.
    /// </summary>
    public static void clearChildList(GameObject go)
    {
        Transform t = go.transform;
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The first descendant of root (depth first, inactive ones too) with the name, or null.
    /// </summary>
    public static GameObject findObjInChildAll(GameObject root, string name)
    {
        Transform t = root.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (child.name == name)
            {
                return child;
            }
            GameObject found = findObjInChildAll(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
