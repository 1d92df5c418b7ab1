using UnityEngine;

/// <summary>
/// Base of the behaviours that Lua scripts drive (CLobby); it adds nothing to MonoBehaviour.
/// </summary>
public class LuaBehaviour : MonoBehaviour
{
}
