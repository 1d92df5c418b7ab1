/*
 * Registers this component as the static self in Awake, then in Start has LuaManager create the
 * Lua object from luaPath.
 */
using UnityEngine;

public class BY_GameMain : MonoBehaviour {
    const string TAG = "BY_GameMain ";

    public static BY_GameMain self;

    public string luaPath;

    private void Awake()
    {
        self = this;
    }

    // Use this for initialization
    void Start () {
        InitFinal();
    }

    public void InitFinal() {
        LuaManager.createLuaObject(luaPath);
    }
}
