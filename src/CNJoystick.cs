using UnityEngine;
using XLua;

/// <summary>
/// On-screen joystick. A press inside tapZone starts tweaking: the base jumps to the press point
/// and the stick follows the pointer within TouchMoveDis pixels. Each change of direction goes to
/// JoystickMovedEvent and the registered Lua handler; press and release go out as keys.
/// </summary>
public class CNJoystick : MonoBehaviour
{
    // direction: the stick's offset divided by TouchMoveDis (length 0..1); zero on release.
    [CSharpCallLua]
    public delegate void JoystickMoveEventHandler(Vector3 direction);
    // key: 1 when the joystick is pressed, 0 when it is released.
    [CSharpCallLua]
    public delegate void JoystickKeyEventHandler(int key);

    public static CNJoystick instance;
    public static int TouchMoveDis = 100;
    public static bool isOpen = true;

    public event JoystickMoveEventHandler JoystickMovedEvent;
    public event JoystickKeyEventHandler JoystickKeyEvent;

    public Camera CurrentCamera;
    public float TouchHoldTime;
    public bool isResetPos = true;
    public bool isDisappear;
    public bool remoteTesting;
    // Screen pixels; empty means the left half of the screen.
    public Rect tapZone;
    // Base in screen pixels; the stick is its child, placed at the offset.
    public Transform joystickBaseTransform;
    public Transform joystickTransform;

    public bool IsTweaking { get; private set; }

    LuaTable moveTable, keyTable;
    string moveKey, keyKey;
    Vector3 startPos, basePos, lastDir;
    bool pressed;

    void Awake()
    {
        instance = this;
        if (tapZone.width <= 0 || tapZone.height <= 0)
        {
            tapZone = new Rect(0, 0, Screen.width / 2f, Screen.height);
        }
        startPos = joystickBaseTransform != null ? joystickBaseTransform.localPosition
            : new Vector3(tapZone.x + tapZone.width / 2, tapZone.y + tapZone.height / 2, 0);
        ResetJoystickPosition();
        setDisappear(isDisappear);
    }

    void Update()
    {
        bool down = Input.GetMouseButton(0);
        if (down && !pressed)
        {
            pressed = true;
            TouchPress();
        }
        else if (!down && pressed)
        {
            pressed = false;
            if (IsTweaking)
            {
                Release();
            }
        }
        if (down && IsTweaking)
        {
            TouchHoldTime += Time.deltaTime;
            Vector3 offset = Input.mousePosition - basePos;
            offset.z = 0;
            if (offset.magnitude > TouchMoveDis)
            {
                offset = offset.normalized * TouchMoveDis;
            }
            Place(offset);
            Vector3 dir = TouchMoveDis > 0 ? offset / TouchMoveDis : Vector3.zero;
            if (dir != lastDir)
            {
                lastDir = dir;
                Move(dir);
            }
        }
    }

    // Starts tweaking when the pointer is pressed inside tapZone.
    public void TouchPress()
    {
        Vector3 pos = Input.mousePosition;
        if (!isOpen || IsTweaking || !CheckTouch(pos))
        {
            return;
        }
        IsTweaking = true;
        TouchHoldTime = 0;
        basePos = new Vector3(pos.x, pos.y, 0);
        lastDir = Vector3.zero;
        Show(true);
        Place(Vector3.zero);
        Key(1);
    }

    void Release()
    {
        IsTweaking = false;
        if (lastDir != Vector3.zero)
        {
            lastDir = Vector3.zero;
            Move(Vector3.zero);
        }
        if (isResetPos)
        {
            ResetJoystickPosition();
        }
        else
        {
            Place(Vector3.zero);
        }
        Key(0);
        Show(!isDisappear);
    }

    void Move(Vector3 dir)
    {
        if (JoystickMovedEvent != null)
        {
            JoystickMovedEvent(dir);
        }
        CallLua(moveTable, moveKey, dir);
    }

    void Key(int key)
    {
        if (JoystickKeyEvent != null)
        {
            JoystickKeyEvent(key);
        }
        CallLua(keyTable, keyKey, key);
    }

    // Calls tbl[key](tbl, arg) when the table holds such a function.
    internal static void CallLua(LuaTable tbl, string key, object arg)
    {
        LuaFunction f = tbl == null || key == null ? null : tbl.Get<LuaFunction>(key);
        if (f != null)
        {
            f.Call(tbl, arg);
            f.Dispose();
        }
    }

    void Place(Vector3 offset)
    {
        if (joystickBaseTransform != null)
        {
            joystickBaseTransform.localPosition = basePos;
        }
        if (joystickTransform != null)
        {
            joystickTransform.localPosition = offset;
        }
    }

    void Show(bool visible)
    {
        if (joystickBaseTransform != null)
        {
            joystickBaseTransform.gameObject.SetActive(visible);
        }
    }

    public void setDisappear(bool iDisappear)
    {
        isDisappear = iDisappear;
        Show(!iDisappear || IsTweaking);
    }

    public void RegisterHandlerLua(LuaTable tbl, string key)
    {
        moveTable = tbl;
        moveKey = key;
    }

    public void RegisterKeyHandlerLua(LuaTable tbl, string key)
    {
        keyTable = tbl;
        keyKey = key;
    }

    public bool CheckTouch(Vector3 pos)
    {
        return pos.x >= tapZone.x && pos.x <= tapZone.x + tapZone.width && pos.y >= tapZone.y && pos.y <= tapZone.y + tapZone.height;
    }

    // Whether the screen point lies on the joystick (within TouchMoveDis of the base).
    public bool IsTouchJoystick(Vector3 pos)
    {
        Vector3 d = pos - basePos;
        d.z = 0;
        return d.magnitude <= TouchMoveDis;
    }

    public void ResetJoystickPosition()
    {
        basePos = startPos;
        Place(Vector3.zero);
    }

    // The world point at depth z in front of cam under the screen point (x, y).
    public static Vector3 getPosition(Camera cam, float x, float y, float z)
    {
        Ray ray = cam.ScreenPointToRay(new Vector3(x, y, z));
        return ray.origin + ray.direction * (z / Vector3.Dot(ray.direction, cam.transform.forward));
    }

    public static int getFingerId()
    {
        return isJoystickTweaking() ? 0 : -1;
    }

    public static bool isJoystickTweaking()
    {
        return instance != null && instance.IsTweaking;
    }

    public static GameObject getGameObject()
    {
        return instance != null ? instance.gameObject : null;
    }
}
