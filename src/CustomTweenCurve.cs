/*
 * Moves and scales this object along one of several curves by using DOTween to tween a progress
 * value m_fTime from 0 to 1. play initializes the scale data once, kills any running tween with
 * completion, resets the object to pBegin, then starts a new tween. Each tween update places the
 * object through _getPoint and _getScale and passes the progress to an optional Lua update
 * function. On completion the tween reference is dropped and the Lua completion function is
 * called.
 */
using UnityEngine;
using DG.Tweening;
using XLua;

[LuaCallCSharp]
public class CustomTweenCurve : MonoBehaviour {

	public string TAG = "CustomTweenCurve ";
	
	// types 1:一次贝塞尔，2：二次贝塞尔，3：三次贝塞尔，4：抛物线
	public int iType = 1;
    // 坐标类型, 1为世界坐标，2为局部坐标
    public int iPosType = 1;
    // 曲线建立缓动函数
	public Ease pEase = Ease.Linear;

	// 目标位置
	public Vector3 pBegin, pC1, pC2, pEnd;
    //移动持续时间
    public float fDuration;
    public float m_fDelay = 0.0f;
    // 缩放相关
    public float fBeginScale, fEndScale;
	/// <summary>
	/// Set by play; _onComplete clears it back to null.
	/// </summary>
	protected Tweener m_pTweener;
	protected float m_fTime;
	protected bool m_bInit;

	protected Vector3 m_pBeginScale, m_pEndScale;
	protected float m_fDifScale;
	protected Vector3 m_pDifScale;

	private bool m_bPause = false;

	public LuaFunction onUpdate;
	protected object m_oUpdateParam;

	public LuaFunction onComplete;
	protected object m_oComplateParam;
	public bool bKillComplete;

    // 自定义曲线
    public AnimationCurve customCurve = null;

    public float getTime()
	{ return m_fTime; }

	public bool getPause()
	{ return m_bPause; }

	public void init()
	{
		// A scale of 0 means keep the current uniform scale read from localScale.x. Because play
		// only calls init once, later edits to fBeginScale or fEndScale are not picked up.
		fBeginScale = fBeginScale == 0 ? transform.localScale.x : fBeginScale;
		fEndScale 	= fEndScale == 0 ? transform.localScale.x : fEndScale;

		m_pBeginScale 	= new Vector3(fBeginScale, fBeginScale, fBeginScale);
		m_pEndScale 	= new Vector3(fEndScale, fEndScale, fEndScale);
		m_fDifScale = fEndScale - fBeginScale;
		m_pDifScale = m_pEndScale - m_pBeginScale;
		m_bInit = true;
	}
	
	public void play()
	{
		if (!m_bInit)
			init ();

		if (m_pTweener != null) {
			// Killing with completion runs the previous tween's OnComplete, so its Lua completion
			// function fires before the new run starts.
			TweenExtensions.Kill (m_pTweener, true);
		}

		reset (true);

		m_pTweener = DOTween.To ((float x) => {
				m_fTime = x;
			}, 0, 1, fDuration).OnUpdate (_onUpdate).OnComplete (_onComplete);
        // A custom AnimationCurve takes precedence over pEase.
        if(customCurve == null)
		    m_pTweener.SetEase (pEase);
        else
            m_pTweener.SetEase(customCurve);

        m_pTweener.SetDelay (m_fDelay);
        m_pTweener.SetLoops (0, LoopType.Restart);

		m_pTweener.Play ();
	}

	public void reset(bool bShow)
	{
		m_bPause = false;
		m_fTime = 0;
        // iPosType 1 writes the world position; any other value writes the local position, and
        // _onUpdate follows the same rule.
        if (this.iPosType == 1)
            transform.position = pBegin;
        else
            transform.localPosition = pBegin;

		transform.localScale = _getScale ();

		gameObject.SetActive (bShow);
	}

	public void togglePause()
	{
		if (m_pTweener != null) {
			m_bPause = !m_bPause;
			m_pTweener.TogglePause ();
		}
	}

	public void stop(bool bComplete)
	{
		if (m_pTweener != null) {
			m_bPause = false;
			m_fTime = 0;
			
			// With bComplete true, the tween jumps to its end and _onComplete runs; with false, it
			// is dropped without that callback.
			m_pTweener.Kill (bComplete);
		}
	}

	public void SetUpdateCallback( LuaFunction func, object param = null )
    {
        onUpdate = func;
		m_oUpdateParam = param;
    }

    public void SetComplateCallBack(LuaFunction func, object param = null)
    {
        onComplete = func;
        m_oComplateParam = param;
    }

    protected void _onUpdate()
	{
        if (this.iPosType == 1)
            transform.position = _getPoint();
        else
            transform.localPosition = _getPoint();

		transform.localScale = _getScale ();
		
		if (onUpdate != null) {
			// 回调函数里面直接传递数组级别游戏对象
			if (m_oUpdateParam != null) {
				// The extra parameter is only passed when it is non-null, so Lua receives either
				// (gameObject, time) or (gameObject, time, param).
				onUpdate.Call(gameObject, m_fTime, m_oUpdateParam);
			} else {
                onUpdate.Call (gameObject, m_fTime);
			}
		}
	}

	protected void _onComplete()
	{
		m_pTweener = null;
		m_bPause =false;
		m_fTime = 0;

		if (onComplete != null) {
			if (m_oComplateParam != null) {
				onComplete.Call (gameObject, m_oComplateParam);
			} else {
				onComplete.Call (gameObject);
			}
		}
	}

    protected Vector3 _getPoint()
	{
        Vector3 vec = Vector3.zero;
        // Any iType outside 1 to 4 yields Vector3.zero.
        switch (iType) {
            case 1:
            vec = calcBezierPoint1(m_fTime, pBegin, pEnd);
            break;
            case 2:
            vec = calcBezierPoint2(m_fTime, pBegin, pC1, pEnd);
            break;
            case 3:
            vec = calcBezierPoint3(m_fTime, pBegin, pC1, pC2, pEnd);
            break;
            case 4:
            vec = calcParabolaPoint(m_fTime, pBegin, pC1, pEnd);
            break;
            default:
            break;
        }
        return vec;
	}

	protected Vector3 _getScale()
	{
		Vector3 vec = m_pEndScale;

		// When the begin and end scales match, the end scale is used directly; otherwise the scale
		// is interpolated linearly by m_fTime, so 1 to 2 at time 0.25 gives 1.25.
		if (m_fDifScale != 0) {
			vec = m_pBeginScale + m_pDifScale * m_fTime;
		}

		return vec;
	}

    // ---------------
    // 曲线相关
    // ---------------
    /// <summary>
    /// 一次贝塞尔曲线公式
    /// </summary>
    /// <param name="p0">起始点</param>
    /// <param name="p1">结束点</param>
    /// <returns>返回曲线上的点</returns>
    public static Vector3 calcBezierPoint1(float t, Vector3 p0, Vector3 p1)
    {
        float temp = 1.0f - t;
        Vector3 vec = temp * p0 + t * p1;
        return vec;
    }

    /// <summary>
    /// 二次贝塞尔曲线公式
    /// </summary>
    /// <param name="p0">起始点</param>
    /// <param name="p1">控制点</param>
    /// <param name="p2">结束点</param>
    /// <returns>返回曲线上的点</returns>
    public static Vector3 calcBezierPoint2(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        Vector3 pos;
        float a = 1 - t;
        float p = a * a;
        float q = t * t;
        // At t = 0.5, the weights on p0, p1 and p2 are 0.25, 0.5 and 0.25.
        pos = p * p0 + 2 * t * a * p1 + q * p2;
        return pos;
    }

    /// <summary>
    /// 三次贝塞尔曲线公式
    /// </summary>
    /// <param name="p0">起始点</param>
    /// <param name="p1">控制点1</param>
    /// <param name="p2">控制点2</param>
    /// <param name="p3">结束点</param>
    /// <returns>返回曲线上的点</returns>
    public static Vector3 calcBezierPoint3(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        Vector3 pos;
        var d = 1 - t;
        var d2 = t * t;
        var d3 = d * d;
        var d4 = d3 * d;
        var d5 = d2 * t;
        // The weights are (1-t)^3, 3(1-t)^2 t, 3(1-t) t^2 and t^3; at t = 0.5 they are 0.125,
        // 0.375, 0.375 and 0.125.
        pos = d4 * p0;
        pos += 3 * d3 * t * p1;
        pos += 3 * d * d2 * p2;
        pos += d5 * p3;
        return pos;
    }

    /// <summary>
    /// 抛物线运动  Y=V0*t+G*t*t
    /// </summary>
    /// <param name="p0">出发点</param>
    /// <param name="p1">控制点</param>
    /// <param name="p2">结束点</param>
    public static Vector3 calcParabolaPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        Vector3 pos = Vector3.zero;
        // p2 and p1 act as linear and quadratic coefficients on the scaled time 1.5t, not as
        // positions, and z stays 0. At t = 1, x = p0.x + 1.5 * p2.x + 2.25 * p1.x.
        float t2 = 1.5f * t;

        float a1 = p2.x * t2 + p1.x * (t2 * t2);
        pos.x = p0.x + a1;

        a1 = p2.y * t2 + p1.y * (t2 * t2);
        pos.y = p0.y + a1;

        return pos;
    }
}
