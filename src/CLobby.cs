/*
 * Finds which lobby building the mouse is over. A ray is cast from camera_LobbyMap through the
 * cursor, and the hit collider's PickableProxy leads to the building's PickableObject. When
 * CPrint.isPrint is set, the ray is also drawn in the scene view for five seconds.
 */
using UnityEngine;

using XLua;

/// <summary>
/// 大厅
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class CLobby : LuaBehaviour
{
    const string TAG = "CLobby ";

    public Camera camera_LobbyMap;
    #region ===========射线检测===========
    /// <summary>
    /// 鼠标点击进行检测
    /// </summary>
    /// <returns></returns>
    public PickableObject ClickBuilding()
    {
        if (camera_LobbyMap == null)
        {
            return null;
        }
        Ray ray = camera_LobbyMap.ScreenPointToRay(Input.mousePosition);
        if (CPrint.isPrint)
        {
            Debug.DrawRay(ray.origin, ray.direction * 1000, Color.red, 5);
        }
        RaycastHit hit;

        // The ray reaches 1000 units. The mask value 2 has only bit 1 set, so only colliders on
        // layer 1 can be hit. Colliders on other layers, including the default layer 0, are
        // ignored.
        if (Physics.Raycast(ray, out hit, 1000, 2))
        {
            GameObject obj = hit.transform.gameObject;
            if (obj != null)
            {
                PickableProxy pickableProxy = obj.GetComponent<PickableProxy>();
                if (pickableProxy != null && pickableProxy._Pickable != null)
                {
                    PickableObject picObj = pickableProxy._Pickable.GetComponent<PickableObject>();
                    if (picObj == null)
                    {
                        CPrint.printWarning(TAG + "触摸到建筑无PickableObject");
                    }
                    return picObj;
                }
                else
                {
                    CPrint.printWarning(TAG + "pickableProxy=null或pickableProxy._Pickable=null");
                }
            }
        }
        return null;
    }
    #endregion
}
