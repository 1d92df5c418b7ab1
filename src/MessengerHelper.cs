/*
 * Keeps its object alive across scene loads and calls Messenger.Cleanup whenever the component is
 * disabled, including on destruction at quit.
 */
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public sealed class MessengerHelper : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void OnDisable()
    {
        Messenger.Cleanup();
    }

    public void OnApplicationQuit()
    {
        Destroy(gameObject);
    }
}
