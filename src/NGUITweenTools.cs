/*
 * Lua-exposed helper that drives an NGUI TweenPosition, reusing the component already on the
 * object or adding one.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp]
public class NGUITweenTools
{
    public NGUITweenTools()
    {
    }

    public static TweenPosition DOLocalMove(GameObject go, Vector3 fromValue, Vector3 endValue, float time, float delay, LuaFunction completeHander, object param)
    {
        TweenPosition t = go.GetComponent<TweenPosition>();
        if (t == null)
        {
            t = go.AddComponent<TweenPosition>();
        }
        t.from = fromValue;
        t.to = endValue;
        t.duration = time;
        t.delay  = delay;

        t.enabled = true;
        // ResetToBeginning puts the tween back at from before PlayForward, so a reused component
        // restarts rather than resumes; the handler receives the GameObject and param.
        t.ResetToBeginning();
        t.PlayForward();

        t.SetOnFinished(()=>{
                if (completeHander != null)
                {
                    completeHander.Call(go, param);
                }
            }
        );

        return t;
    }
}
