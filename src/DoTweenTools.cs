/*
 * Static helpers, exposed to Lua through XLua, that build DOTween tweens on transforms, materials
 * and plain numbers, with Lua functions wired in as completion or update callbacks. The transform
 * helpers chain the same settings: unscaled update, integer ease and loop type cast to DOTween
 * enums, loops and delay. When asSequence is true, no completion callback is attached, so the
 * tween can be appended with SeAppendTw to a Sequence from CreateSequence, whose own completion
 * callback fires instead. DOCurve configures a CustomTweenCurve component instead of creating a
 * DOTween tweener here.
 */
using UnityEngine;
using DG.Tweening;
using XLua;

[LuaCallCSharp]
public class DoTweenTools
{
	public DoTweenTools()
	{
	}

    public static Tweener DOLocalMove(GameObject go, Vector3 endValue, float time, LuaFunction completeHander, object param, int easeType, int loop, int loopType, bool asSequence, float delay)
	{
		// SetUpdate(true) runs the tween on unscaled time, so it keeps moving when Time.timeScale
		// is 0. easeType and loopType are raw integers cast to Ease and LoopType, so Lua must pass
		// matching enum values.
		Tweener t = go.transform.DOLocalMove(endValue, time).SetUpdate(true).SetEase((Ease)easeType).SetLoops(loop, (LoopType)loopType).SetDelay(delay);

        if (!asSequence)
        {
            // The Lua handler receives the GameObject and param; with a null handler the callback
            // does nothing.
            t.OnComplete(() =>
            {
                if (completeHander != null)
                {
                    completeHander.Call(go, param);
                }
            });
        }

        return t;
	}

    public static Tweener DOMove(GameObject go, Vector3 endValue, float time, LuaFunction completeHander, object param, int easeType, int loop, int loopType, bool asSequence, float delay)
    {
        Tweener t = go.transform.DOMove(endValue, time).SetUpdate(true).SetEase((Ease)easeType).SetLoops(loop, (LoopType)loopType).SetDelay(delay);

        if (!asSequence)
        {
            t.OnComplete(() =>
            {
                if (completeHander != null)
                {
                    completeHander.Call(go, param);
                }
            });
        }

        return t;
    }

    public static Tweener DOScale(GameObject go, Vector3 endValue, float time, LuaFunction completeHander, object param, int easeType, int loop, int loopType, bool asSequence, float delay)
    {
        Tweener t = go.transform.DOScale(endValue, time).SetUpdate(true).SetEase((Ease)easeType).SetLoops(loop, (LoopType)loopType).SetDelay(delay);

        if (!asSequence)
        {
            t.OnComplete(() =>
            {
                if (completeHander != null)
                {
                    completeHander.Call(go, param);
                }
            });
        }

        return t;
    }

    public static Tweener DORotation(GameObject go, Vector3 endValue, float time, LuaFunction completeHander = null, object param = null, int easeType = 1, int loop = 0, int loopType = 0, bool asSequence = false, float delay = 0.0f, int rotateMode = 1)
    {
		// Rotates the local rotation through DOLocalRotate, with rotateMode cast directly to
		// RotateMode.
		Tweener t = go.transform.DOLocalRotate(endValue, time, (RotateMode)rotateMode).SetUpdate(true).SetEase((Ease)easeType).SetLoops(loop, (LoopType)loopType).SetDelay(delay);

        if (!asSequence)
        {
            t.OnComplete(() =>
            {
                if (completeHander != null)
                {
                    completeHander.Call(go, param);
                }
            });
        }

        return t;
    }

    public static Tweener DOShakePosition(GameObject go, float time, LuaFunction completeHander = null, object param = null, float strength = 1, int vibrato = 10, bool asSequence = false, float delay = 0.0f)
    {
        // No ease or loop settings are applied here; strength and vibrato go straight to
        // DOShakePosition.
        Tweener t = go.transform.DOShakePosition(time, strength, vibrato).SetUpdate(true).SetDelay(delay);

        if (!asSequence)
        {
            t.OnComplete(() =>
            {
                if (completeHander != null)
                {
                    completeHander.Call(go, param);
                }
            });
        }

        return t;
    }

    public static Tweener DOSpriteFade(UISprite spr, float endValue, float time, LuaFunction completeHander = null, object param = null, bool asSequence = false, float delay = 0.0f)
    {
        // Fades the sprite material's alpha; the handler receives the UISprite rather than a
        // GameObject.
        Tweener t = spr.material.DOFade(endValue, time).SetUpdate(true).SetDelay(delay);

        if (!asSequence)
        {
            t.OnComplete(() =>
            {
                if (completeHander != null)
                {
                    completeHander.Call(spr, param);
                }
            });
        }

        return t;
    }

    public static Tweener DOColor(Material mat, Color endValue, float time, LuaFunction completeHander = null, object param = null, bool asSequence = false, float delay = 0.0f)
    {
        Tweener t = mat.DOColor(endValue, time).SetUpdate(true).SetDelay(delay);

        if (!asSequence)
        {
            t.OnComplete(() =>
            {
                if (completeHander != null)
                {
                    completeHander.Call(mat, param);
                }
            });
        }

        return t;
    }

    public static Tweener Tof(float fFrom, float fTo, float fDuration, LuaFunction onUpdate = null, int easeType = 1)
    {
        float v = 0;

        v = fFrom;
        // The tweened value lives in the local v, which both closures capture; on every update the
        // Lua function receives v and 0.
        Tweener t = DG.Tweening.DOTween.To(() => v, x => v = x, fTo, fDuration).SetEase((Ease)easeType).SetUpdate(true);

        if (onUpdate != null) {
            t.OnUpdate (()=>{
                onUpdate.Call(v, 0);
			});
        }

        // Completion forces v to exactly fTo and reports it once more, so Lua sees the final value
        // even if the last update fell short.
        t.OnComplete(() =>
        {
            v = fTo;
            if (onUpdate != null) {
                onUpdate.Call(v, 0);
            }
        });

        return t;
    }

    public static Tweener Toi(int iFrom, int iTo, float fDuration, LuaFunction onUpdate = null, int easeType = 1)
    {
        int v = 0;

        v = iFrom;
        Tweener t = DG.Tweening.DOTween.To(() => v, x => v = x, iTo, fDuration).SetEase((Ease)easeType).SetUpdate(true);

        if (onUpdate != null) {
            t.OnUpdate (()=>{
                onUpdate.Call(v, 0);
            });
        }

        t.OnComplete(() =>
        {
            v = iTo;
            if (onUpdate != null) {
                // Unlike updates, the completion call passes 1 as the second argument, so Lua can
                // tell the final value apart; Tof passes 0 in both cases.
                onUpdate.Call(v, 1);
            }
        });

        return t;
    }

    public static CustomTweenCurve DOCurve(GameObject go, Vector3 beginPos, Vector3 controlPos1, Vector3 controlPos2, Vector3 endPos, float time, int type, int posType, LuaFunction completeHander = null, object param = null, float delay = 0.0f, int easeType = 1, bool isNotImmediate = false,AnimationCurve curve = null)
    {
        // Reuses an existing component: a curve still running is completed first, with its own
        // callback, then the new call replaces the previous curve settings and callback.
        CustomTweenCurve curveComponent = go.transform.GetComponent<CustomTweenCurve>();
        if (curveComponent == null) {
            curveComponent = go.AddComponent<CustomTweenCurve> ();
        }
        curveComponent.stop (true);
        curveComponent.iType = type;
        curveComponent.iPosType = posType;
        curveComponent.pEase = (Ease)easeType;
        curveComponent.pBegin = beginPos;
        curveComponent.pC1 = controlPos1;
        curveComponent.pC2 = controlPos2;
        curveComponent.pEnd = endPos;
        curveComponent.fDuration = time;
        curveComponent.m_fDelay = delay;
        curveComponent.customCurve = curve;

        // Only the completion callback is replaced; an update callback set earlier on a reused
        // component stays in place.
        curveComponent.SetComplateCallBack (completeHander, param);

        // With isNotImmediate true, the component is only configured, and play must be called
        // later.
        if (!isNotImmediate) {
            curveComponent.play ();
        }

        return curveComponent;
	}

    // 创建easeCurve
    public static AnimationCurve CreateAnimationCurve(int count, float[] times, float[] values, float[] inTangents = null, float[] outTangents = null)
    {
        // Every supplied array must have exactly count entries, and the tangent arrays are
        // optional. A mismatch logs an error and returns null, which DOCurve treats as no custom
        // curve, so pEase applies.
        if (count != times.Length || count != values.Length ||
            (inTangents != null && count!= inTangents.Length) ||
            (outTangents != null && count != outTangents.Length)) {
            Debug.LogError("DoTweenTools.CreateAnimationCurve 关键帧数量与传入参数数量不匹配，请检查参数");
            return null;
        }

        Keyframe[] keys = new Keyframe[count];
        for (int i = 0; i < count; i++) {
            keys[i] = new Keyframe(times[i], values[i]);
            // Without tangent arrays, each Keyframe keeps the default tangents from its
            // two-argument constructor.
            if (inTangents != null) {
                keys[i].inTangent = inTangents[i];
            }
            if (outTangents != null) {
                keys[i].outTangent = outTangents[i];
            }
        }

        AnimationCurve animationCurve = new AnimationCurve(keys);
        return animationCurve;
    }

    public static Sequence CreateSequence(LuaFunction completeHander, object param, object obj)
    {
        Sequence seq = DOTween.Sequence();
        // The completion handler receives obj rather than a GameObject, so any object can be
        // passed back to Lua.
        seq.OnComplete(() =>
            {
                if (completeHander != null)
                {
                    completeHander.Call(obj, param);
                }
            });
        return seq;
    }

    public static void SeAppendTw(Sequence se, Tweener tw)
    {
        se.Append(tw);
    }

    public static void KillTweener(Tweener tw)
    {
        // Kill(false) stops the tween without completing it, so its OnComplete callback does not
        // run.
        if (tw != null)
            tw.Kill(false);
    }
}
