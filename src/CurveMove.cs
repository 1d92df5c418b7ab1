/*
 * Moves its GameObject along a chain of random cubic Bezier segments whose end points lie in a box
 * centred on the world origin, and turns it to face along the curve. The next segment starts where
 * the last one ended, with its first control point mirrored, so the heading stays smooth across
 * joins. Each segment's duration scales with its length, and step speeds up or slows down all
 * motion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CurveMove : MonoBehaviour {
    public float step = 1;
    /// <summary>
    /// Seconds one segment takes at step 1; reset to half the chord length whenever a segment is
    /// made.
    /// </summary>
    public float moveTotalTime = 20;
    private System.Random ran;
    /// <summary>
    /// Distance of each inner control point from its end point.
    /// </summary>
    float ctrlPointScale = 5;
    [SerializeField]
    public List<Vector3> points;
    [SerializeField]
    public float t;
	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 30;
        // Seeded from the current time in milliseconds, truncated to int.
        ran = new System.Random((int)(DateTime.Now.Ticks / 10000));
        points = null;
        CreateRandomTrack();
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 pos = GetPoint(t);
        gameObject.transform.position = pos;
        // Example: a 10-unit segment gives moveTotalTime 5, so at step 1 t grows by 0.2 per second
        // and the segment takes 5 seconds.
        t += Time.deltaTime * step/moveTotalTime;
        if (t > 1)
        {
            CreateRandomTrack();
            t = 0;
        }
        Vector3 toDir = GetDirection( t);
        transform.LookAt(pos + toDir);
	}
    public int CurveCount {
        get {
            // Four points make one curve and every further three add one; with the four points
            // CreateRandomTrack keeps, this is 1.
            return (points.Count - 1) / 3;
        }
    }
    public Vector3 GetDirection(float t)
    {
        Vector3 velocity = GetVelocity(t).normalized;
        return velocity;
    }
    /// <summary>
    /// 提供一个度量t，返回曲线在此度量下的点坐标
    /// </summary>
    public Vector3 GetPoint(float t) {
        int i;
        // A t of 1 or more selects the last segment at its end; otherwise t is scaled into a
        // segment index plus a local fraction. Example with seven points: t 0.75 becomes 1.5,
        // which gives segment 1 (points 3–6) at local 0.5.
        if (t >= 1f) {
            t = 1f;
            i = points.Count - 4;
        }
        else {
            t = Mathf.Clamp01(t) * CurveCount;
            i = (int)t;
            t -= i;
            i *= 3;
        }

        Vector3 point = Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t);
        return point;
    }

    /// <summary>
    /// 提供一个度量t，返回曲线在此度量下的切线向量
    /// </summary>
    public Vector3 GetVelocity(float t) {
        int i;

        // Segment selection matches GetPoint.
        if (t >= 1f) {
            t = 1f;
            i = points.Count - 4;
        }
        else {
            t = Mathf.Clamp01(t) * CurveCount;
            i = (int)t;
            t -= i;
            i *= 3;
        }

        return Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t);

    }

    public void CreateRandomTrack() {
        if (points == null)
        {  //第一次随机创建一个三维曲线段

            points = new List<Vector3>();
            Vector3 startPt = this.transform.position;
            // The first control point lies ahead along the current facing, so motion starts in the
            // direction the object faces.
            Vector3 ctrlPt1 = this.transform.position + this.transform.forward.normalized * ctrlPointScale;

            // Each coordinate is uniform within half the box size on either side of zero.
            float x = (float)((ran.NextDouble() * 2 - 1) * TargetMatrix.boxWidth/2);
            float y = (float)((ran.NextDouble() * 2 - 1) * TargetMatrix.boxHeight/2);
            float z = (float)((ran.NextDouble() * 2 - 1) * TargetMatrix.boxDepth/2);
            Vector3 dstPt = new Vector3(x, y, z);
            Vector3 dir = (startPt - dstPt).normalized;
            // The second control point lies ctrlPointScale from the end, toward the start.
            Vector3 ctrlPt2 = dir * ctrlPointScale + dstPt;

            points.Add(startPt); points.Add(ctrlPt1); points.Add(ctrlPt2); points.Add(dstPt);
            this.moveTotalTime = Vector3.Distance(startPt, dstPt)/2;
            Debug.Log("moveTotalTime="+moveTotalTime);
            
        }
        else
        {  //前一个段的终点作为下一段的起始点           
            Vector3 startPt =points[3];
            // Mirroring the previous second control point through the joint keeps the tangent
            // direction continuous.
            Vector3 ctrlPt1 = points[3] + (points[3] - points[2]);
            float x = (float)((ran.NextDouble() * 2 - 1) * TargetMatrix.boxWidth/2);
            float y = (float)((ran.NextDouble() * 2 - 1) * TargetMatrix.boxHeight/2);
            float z = (float)((ran.NextDouble() * 2 - 1) * TargetMatrix.boxDepth/2);
            Vector3 dstPt = new Vector3(x, y, z);
            Vector3 dir = (startPt - dstPt).normalized;
            Vector3 ctrlPt2 = dir * ctrlPointScale + dstPt;
            // Overwritten in place, so the list always holds exactly four points.
            points[0] = startPt;points[1] = ctrlPt1; points[2] = ctrlPt2; points[3] = dstPt;
            this.moveTotalTime = Vector3.Distance(startPt, dstPt)/2;
            Debug.Log("moveTotalTime="+moveTotalTime);
        }
    }
}
