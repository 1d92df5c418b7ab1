using UnityEngine;

/// <summary>
/// Queries on an Animator's controller states.
/// </summary>
public static class AnimatorCtrlState
{
    /// <summary>
    /// Whether the Animator's base layer has a state with this name.
    /// </summary>
    public static bool hasState(Animator animator, string stateName)
    {
        return animator.HasState(0, Animator.StringToHash(stateName));
    }
}
