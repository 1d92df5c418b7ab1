// Stand-in for NGUI's UITweener, TweenPosition and TweenAlpha (not the real library): played once forward by frames, in unscaled time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1;
    float factor, waited;
    EventDelegate.Callback onFinished;

    public void ResetToBeginning()
    {
        factor = 0;
        waited = 0;
        Sample(0);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished = del;
    }

    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (waited < delay)
        {
            waited += dt;
            if (waited < delay)
                return;
            dt = waited - delay;
        }
        factor = duration > 0 ? Mathf.Clamp01(factor + dt / duration) : 1;
        Sample(factor);
        if (factor < 1)
            return;
        enabled = false;
        onFinished?.Invoke();
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float f)
    {
        transform.localPosition = from * (1 - f) + to * f;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;

    protected override void Sample(float f)
    {
        // Only a UIWidget on this same object takes the alpha here; NGUI's TweenAlpha also drives
        // other targets, such as a UIPanel.
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
            w.alpha = from + (to - from) * f;
    }
}
