using UnityEngine;

/// <summary>
/// Marks a clickable building in the lobby; CLobby.ClickBuilding returns it.
/// </summary>
public class PickableObject : MonoBehaviour
{
}
