using UnityEngine;
using XLua;

/// <summary>
/// Turns screen presses and drags outside the UI into attacks and moves: a press raycasts from
/// CurrentCamera against units and terrain and reports the world point hit; a drag reports its
/// offset from the press point. Both go to the events and to the registered Lua functions.
/// </summary>
public class TouchAttack : MonoBehaviour
{
    [CSharpCallLua]
    public delegate void TouchAttackEventHandler(Vector3 worldPoint);
    // direction: the pointer's screen offset from the press point.
    [CSharpCallLua]
    public delegate void TouchMoveEventHandler(Vector3 direction);

    public const int UnitLayer = 10;
    public const int MapT4MLayer = 30;

    public static TouchAttack instance;

    public event TouchAttackEventHandler TouchAttackEvent;
    public event TouchMoveEventHandler TouchMoveEvent;

    public Camera CurrentCamera;

    LuaTable luaTable;
    string downName, moveName;
    bool pressed, dragging;
    Vector3 origin, lastPos;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        bool down = Input.GetMouseButton(0);
        Vector3 pos = Input.mousePosition;
        if (down && !pressed)
        {
            pressed = true;
            dragging = !IsUIRaycast(pos);
            ResetJoystickPosition(pos);
            if (dragging)
            {
                Attack(pos);
            }
        }
        else if (down && dragging && pos != lastPos)
        {
            lastPos = pos;
            Vector3 dir = pos - origin;
            if (TouchMoveEvent != null)
            {
                TouchMoveEvent(dir);
            }
            CNJoystick.CallLua(luaTable, moveName, dir);
        }
        else if (!down)
        {
            pressed = dragging = false;
        }
    }

    void Attack(Vector3 pos)
    {
        RaycastHit hit;
        if (CurrentCamera == null || !Physics.Raycast(CurrentCamera.ScreenPointToRay(pos), out hit, 1000, (1 << UnitLayer) | (1 << MapT4MLayer)))
        {
            return;
        }
        if (TouchAttackEvent != null)
        {
            TouchAttackEvent(hit.point);
        }
        CNJoystick.CallLua(luaTable, downName, hit.point);
    }

    public void RegisterHandlerLua(LuaTable curLuaTable, string MouseDown, string MouseMove)
    {
        luaTable = curLuaTable;
        downName = MouseDown;
        moveName = MouseMove;
    }

    // Over UI: the screen point belongs to the joystick.
    public bool IsUIRaycast(Vector3 pos)
    {
        return CNJoystick.isOpen && CNJoystick.instance != null && CNJoystick.instance.CheckTouch(pos);
    }

    // Makes pos the point that drags are measured from.
    public void ResetJoystickPosition(Vector3 pos)
    {
        origin = pos;
        lastPos = pos;
    }

    public static int getFingerId()
    {
        return instance != null && instance.dragging ? 0 : -1;
    }
}
