using DG.Tweening;
using UnityEngine;
using XLua;

/// <summary>
/// A tween effect on its object: MoveUp raises it by distanceMove over timeMove when it starts.
/// DOShakeScale shakes any object's scale and then calls a Lua function.
/// </summary>
public class TweenEffect : MonoBehaviour
{
    public enum Type_TweenEffect
    {
        None = 0,
        MoveUp = 1,
    }

    const float ShakeDuration = 0.5f;

    public Type_TweenEffect type_TweenEff;
    public float distanceMove;
    public float timeMove;

    Tweener tween;

    void Start()
    {
        if (type_TweenEff == Type_TweenEffect.MoveUp)
        {
            tween = transform.DOLocalMove(transform.localPosition + Vector3.up * distanceMove, timeMove);
        }
    }

    public void KillTweenEff()
    {
        if (tween != null)
        {
            tween.Kill(false);
            tween = null;
        }
    }

    // Shakes target's scale by size for ShakeDuration seconds; func(target) runs when it is done.
    public static Tweener DOShakeScale(GameObject target, float size, int vibrato, LuaFunction func, bool fade, float randomness)
    {
        Tweener t = target.transform.DOShakeScale(ShakeDuration, size, vibrato, randomness, fade);
        t.OnComplete(() =>
        {
            if (func != null)
            {
                func.Call(target);
            }
        });
        return t;
    }
}
