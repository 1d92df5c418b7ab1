/*
 * Calls onHideSplash on a Java singleton through Unity's Android JNI bridge to hide a splash logo;
 * AndroidJavaClass only works in an Android player.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp]
public class HideSplash : MonoBehaviour {
    /// <summary>
    /// 确认游戏已经成功启动隐藏UnitySplashSDK的欢迎logo
    /// startUnitySplashSDK的logo会自动消失
    /// showSplash后需隐藏则调用此函数
    /// </summary>
    public static void Hide()
    {
        Debug.Log("HideSplash.cs准备隐藏UnitySplashSDK的自定义logo");
        AndroidJavaClass sdk = new AndroidJavaClass("com.pook.UnitySplashSDK");
        sdk.CallStatic<AndroidJavaObject>("getInstance").Call("onHideSplash");
    }

}
