/*
 * Moves this object along a chain of cubic Bezier segments stored in points, driven by a
 * normalized progress t that Update advances each frame. GetPoint and GetVelocity split t into a
 * segment index and a local parameter; the position goes to transform.position and the tangent
 * sets the facing. Lua callers fill in the points, duration and callbacks, and can make the bird
 * pause once when it reaches a chosen segment, with Resume scheduled through Invoke after
 * pauseTime.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using XLua;

[LuaCallCSharp]
public class CurveMoveBird : MonoBehaviour
{
    [SerializeField]
    public List<Vector3> points = new List<Vector3>();
    [SerializeField]
    public float t;
    public float step = 1;
    public float moveTotalTime = 30;
    public int pausePointIndex = -1;
    private float ctrlPointScale = 5;
    private int trackNum = 0;

    private Action CallBackFinish;

    private bool isFinish = false;
    public bool isPause = false;
    private Action<object> CallBackPause;
    private float pauseTime;
    private Action<object> CallBackResume;
    private object data;
    public bool isWriteToText = false;
    public bool isEditing = false;

    void Start()
    {
        // This sets the frame cap for the whole application, not just this object.
        Application.targetFrameRate = 30;
        isWriteToText = false;
    }
    /// <summary>
    /// 设置完成时的回调函数
    /// </summary>
    public void SetFinishCallBack(Action callBack)
    {
        CallBackFinish = callBack;
    }
    /// <summary>
    /// 清空点集合
    /// </summary>
    public void ClearPointList(){
        // While isEditing is set, this setter, AddPointToPointList and SetMoveTotalTime do
        // nothing.
        if(isEditing){
            return;
        }
        if(points != null){
            points.Clear();
        }
    }
    /// <summary>
    /// 向点集合里添加点
    /// </summary>
    public void AddPointToPointList(Vector3 vec){
        if(isEditing){
            return;
        }
        if(points == null){
            points = new List<Vector3>();
        }
        points.Add(vec);
    }
    /// <summary>
    /// 设置移动时间
    /// </summary>
    public void SetMoveTotalTime(float time){
        if(isEditing){
            return;
        }
        moveTotalTime = time;
    }
    /// <summary>
    /// 获取行进是否完成的状态
    /// </summary>
    public bool GetIsFinish(){
        return isFinish;
    }
    /// <summary>
    /// 设置行进是否完成的状态
    /// </summary>
    public void SetIsFinish(bool isFinish){
        this.isFinish = isFinish;
    }
    /// <summary>
    /// 暂停行进
    /// </summary>
    public void Pause(){
        isPause = true;
    }
    /// <summary>
    /// 恢复行进
    /// </summary>
    public void Resume(){
        isPause = false;
        if(CallBackResume != null){
            CallBackResume(data);
        }
    }
    /// <summary>
    /// 设置暂停的点 锚点位置
    /// </summary>
    public void SetPausePointIndex(int pausePointIndex)
    {
        this.pausePointIndex = pausePointIndex;
    }
    /// <summary>
    /// 设置暂停时的回调函数
    /// </summary>
    public void SetPauseCallBack(Action<object> callBack){
        CallBackPause = callBack;
    }
    /// <summary>
    /// 设置暂停时间
    /// </summary>
    public void SetPauseTime(float pauseTime){
        this.pauseTime = pauseTime;
    }
    /// <summary>
    /// 设置恢复时的回调函数
    /// </summary>
    public void SetResumeCallBack(Action<object> callBack){
        CallBackResume = callBack;
    }
    /// <summary>
    /// 设置暂停时要传递的数据
    /// </summary>
    public void SetData(object data){
        this.data = data;
    }

    void Update()
    {
        // One-shot export flag: it is cleared at once, then each point is written as an "x,y,z"
        // line rounded to three decimals.
        if (isWriteToText)
        {
            isWriteToText = false;
            string strBuilder = "\n";
            for (int i = 0; i < points.Count; i++)
            {
                Vector3 tempVec = points[i];
                strBuilder += System.Math.Round(tempVec.x, 3) + "," + System.Math.Round(tempVec.y, 3) + "," + System.Math.Round(tempVec.z, 3) + "\n";
            }
            CTools.writeLog(CGameSet.resFullPath, "大厅鸟轨迹", strBuilder, true);
        }
        if(isPause){
            return;
        }
        // Nothing moves until points exist and the run is unfinished; GetPoint reads points[i +
        // 3], so at least four points are required.
        if (points.Count <= 0 || isFinish)
        { return; }
        //计算位置
        Vector3 vec = GetPoint(t);
        //进行移动
        gameObject.transform.position = vec;
        //每帧移动, Time.deltaTime 表示应该第几帧
        t += Time.deltaTime * step / moveTotalTime;

        // With step 1 and moveTotalTime 30, each second adds 1/30 to t, so one pass takes 30 s.
        // Past 1, t wraps to 0, and isFinish only stops later movement when a finish callback is
        // set; otherwise the path loops.
        if (t > 1)
        {
            t = 0;
            if(CallBackFinish != null){
                isFinish = true;
                CallBackFinish();
            }
        }

        // The facing uses t after it was advanced or wrapped, so the object looks along the
        // tangent at its next position.
        if (points.Count > 0) 
        { 
            //设置朝向
            //获得方向向量
            Vector3 dir = GetDirection(t);
            //让后方调用transform.LookAt(vec+dir)表示观察的点为 vec+dir
            transform.LookAt(vec + dir);
        }
    }

    //贝塞尔曲线的曲线数量
	public int CurveCount {
        get{
            // Adjacent segments share an end point, so 3n+1 points give n curves; for example, 7
            // points give (7-1)/3 = 2.
            return (points.Count - 1) / 3;
        }
	}

	/// <summary>
	/// 获取方向
	/// </summary>
	public Vector3 GetDirection(float t)
	{
        Vector3 velocity = GetVelocity(t).normalized;
        return velocity;
	}

	/// <summary>
	/// 在三次贝塞尔曲线中获取位置
	/// </summary>
	public Vector3 GetPoint(float t)
	{
        // With 2 curves, t = 0.6 scales to 1.2: segment 1, starting at index 3, with local t 0.2.
        // A t of 1 or more pins to the last four points at local t 1.
        var i = 0;
        if (t >= 1f)
        {
            t = 1f;
            i = points.Count - 4;
        }
        else
        {
            t = Mathf.Clamp01(t) * CurveCount;
            i = (int)t;
            t -= i;
            i *= 3;
        }
		// i is a segment start (0, 3, 6, ...) or Count-4, so the pause fires on entering that
		// segment. Resetting the index to -1 makes it fire once, and Resume is only scheduled when
		// a pause callback is set.
		if(pausePointIndex == i)
		{
			pausePointIndex = -1;
			Pause();
            if(CallBackPause != null){
                CallBackPause(data);
                Invoke("Resume",pauseTime);
            }
		}
        //获取贝塞尔曲线连续的4个点，即一条曲线
        Vector3 vec = Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t);
        return vec;
	}

	/// <summary>
	/// 在三次贝塞尔曲线中获取曲线的速度
	/// </summary>
	public Vector3 GetVelocity(float t)
	{
        // Uses the same segment mapping as GetPoint but has no pause check.
        var i = 0;
        if (t >= 1f)
        {
            t = 1f;
            i = points.Count - 4;
        }
        else
        {
            t = Mathf.Clamp01(t) * CurveCount;
            i = (int)t;
            t -= i;
            i *= 3;
        }
        //x对t进行求导数，即是规定时间内经过的距离占整体的百分点，就是单位时间内的速度，也就是曲线的切线
        Vector3 ve = Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t);
        return ve;
	}
}
