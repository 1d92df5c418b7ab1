/// <summary>
/// Reply callback of an HTTP send: act, CNetResult code, detail text, reply bytes, the caller's debug object.
/// </summary>
[XLua.CSharpCallLua]
public delegate void Callback5_V_Http(int act, int result, string dataStr, byte[] dataBytes, object objEx_Debug);
