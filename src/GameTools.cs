using UnityEngine;

/// <summary>
/// Small helpers for effect objects.
/// </summary>
public static class GameTools
{
    /// <summary>
    /// Turns every particle system under obj to the given Euler angles relative to parent's rotation.
    /// </summary>
    public static void SetObjectParticleEuler(GameObject obj, Transform parent, Vector3 euler)
    {
        ParticleSystem[] systems = obj.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < systems.Length; i++)
        {
            systems[i].transform.rotation = parent.rotation * Quaternion.Euler(euler);
        }
    }
}
