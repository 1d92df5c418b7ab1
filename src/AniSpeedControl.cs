/*
 * Keeps every AnimationState of the first Animation found on this object or its children at the
 * speed in m_fAniSetSpeed, and reapplies it whenever that field changes at runtime.
 */
using UnityEngine;

public class AniSpeedControl : MonoBehaviour
{
    public float m_fAniSetSpeed = 1.0f;
    private float m_fAniUseSpeed = 1.0f;
    // Use this for initialization
    void Start()
    {
        SetAniSpeed();
    }

    // Update is called once per frame
    void Update()
    {
        // The small tolerance stops float noise from triggering a reapply.
        if (Mathf.Abs(m_fAniSetSpeed - m_fAniUseSpeed) > 0.001f)
        {
            SetAniSpeed();
        }
    }

    private void SetAniSpeed()
    {
        Animation animation = gameObject.transform.GetComponentInChildren<Animation>();
        foreach (AnimationState animState in animation)
        {
            animState.speed = m_fAniSetSpeed;
            m_fAniUseSpeed = m_fAniSetSpeed;
        }
    }
}
