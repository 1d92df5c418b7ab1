using UnityEngine;

/// <summary>
/// Sits on a building's collider and points to the object that carries its PickableObject.
/// </summary>
public class PickableProxy : MonoBehaviour
{
	public GameObject _Pickable;
}
