/// <summary>
/// Download result: the url asked for and the bytes received (null on failure or timeout).
/// </summary>
[XLua.CSharpCallLua]
public delegate void Callback2_B_Inside(string url, byte[] data);
