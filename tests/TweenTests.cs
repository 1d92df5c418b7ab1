/*
 * Tests the tween helpers against a stepped player. Each test resets the Player, builds
 * GameObjects and starts a tween through DoTweenTools, NGUITweenTools or a curve component. It
 * then advances time with Player.Step and checks positions, scales and colours at known fractions
 * of the duration. Lua completions are built by Recorder and read back by AssertCalls, so a test
 * can check how often a completion ran and which object and parameter it got. Most tweens last one
 * second and Steps advances a quarter second per call, so two calls land halfway and four land on
 * the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.StandIn;
using XLua;
using Xunit;

public class TweenToolsTests
{
    // A Lua completion that counts its calls and keeps its last two arguments in the global table `name`.
    static LuaFunction Recorder(string name)
    {
        return LuaManager.luaEnv.DoString(name + " = {n = 0} return function(a, b) " + name + ".n = " + name + ".n + 1; "
            + name + ".a = a; " + name + ".b = b end")[0] as LuaFunction;
    }

    /// <summary>
    /// Reads the counter and last arguments that Recorder stored under the same global name. The
    /// arguments are compared only when a call was expected. The first uses Assert.Same because the
    /// object handed to Lua must come back as the identical C# instance.
    /// </summary>
    static void AssertCalls(string name, int n, object a, object b)
    {
        object[] r = LuaManager.luaEnv.DoString("return " + name + ".n, " + name + ".a, " + name + ".b");
        Assert.Equal(n, Convert.ToInt32(r[0]));
        if (n > 0)
        {
            Assert.Same(a, r[1]);
            Assert.Equal(b, r[2]);
        }
    }

    /// <summary>
    /// With the default 0.25 s, four calls cover the one-second durations used throughout, and two
    /// calls put a linear tween at its midpoint.
    /// </summary>
    static void Steps(int count, float seconds = 0.25f)
    {
        for (int i = 0; i < count; i++)
            Player.Step(seconds);
    }

    /// <summary>
    /// Compares by Euclidean distance, not per component, which absorbs float error from
    /// interpolation and rotation.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float eps = 1e-3f)
    {
        Assert.True(Vector3.Distance(expected, actual) < eps, "expected " + expected + " got " + actual);
    }

    [Fact]
    public void TransformHelpersMoveScaleRotateShakeAndCallLuaWithGoAndParam()
    {
        Player.Reset();
        GameObject parent = new GameObject("parent");
        parent.transform.position = new Vector3(10, 0, 0);
        GameObject go = new GameObject("mover");
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        LuaFunction done = Recorder("tr");

        // Halfway through a one-second local move from zero, the position is exactly half the
        // target, (1, 2, 3), so the move is linear in time; the completion must not fire before
        // the end.
        DoTweenTools.DOLocalMove(go, new Vector3(2, 4, 6), 1, done, "lm", 1, 0, 0, false, 0);
        Steps(2);
        Near(new Vector3(1, 2, 3), go.transform.localPosition);
        AssertCalls("tr", 0, null, null);
        Steps(2);
        Near(new Vector3(2, 4, 6), go.transform.localPosition);
        AssertCalls("tr", 1, go, "lm");

        // The parent sits at x = 10, so a world move to the origin leaves the child at local (-10,
        // 0, 0); DOMove works in world space where DOLocalMove works in local space.
        DoTweenTools.DOMove(go, new Vector3(0, 0, 0), 1, done, "mv", 1, 0, 0, false, 0);
        Steps(4);
        Near(Vector3.zero, go.transform.position);
        Near(new Vector3(-10, 0, 0), go.transform.localPosition);
        AssertCalls("tr", 2, go, "mv");

        // Scale starts at (1, 1, 1), so the midpoint of a scale to 3 is 2.
        DoTweenTools.DOScale(go, new Vector3(3, 3, 3), 1, done, "sc", 1, 0, 0, false, 0);
        Steps(2);
        Near(new Vector3(2, 2, 2), go.transform.localScale);
        Steps(2);
        Near(new Vector3(3, 3, 3), go.transform.localScale);
        AssertCalls("tr", 3, go, "sc");

        // A yaw of 90 degrees turns the forward axis from +z to +x.
        DoTweenTools.DORotation(go, new Vector3(0, 90, 0), 1, done, "ro");
        Steps(4);
        Near(new Vector3(1, 0, 0), go.transform.forward);
        AssertCalls("tr", 4, go, "ro");

        Vector3 start = go.transform.localPosition;
        // Two steps of 0.23 s reach 0.46 s, where the offset must be non-zero but no longer than a
        // vector with each component at most the strength 2, that is 2√3. Three more steps reach
        // 1.15 s, past the end, where the object is back at its start.
        DoTweenTools.DOShakePosition(go, 1, done, "sh", 2);
        Steps(2, 0.23f);
        Assert.NotEqual(start, go.transform.localPosition);
        Assert.True(Vector3.Distance(start, go.transform.localPosition) <= 2 * Mathf.Sqrt(3) + 1e-3f);
        Steps(3, 0.23f);
        Near(start, go.transform.localPosition);
        AssertCalls("tr", 5, go, "sh");
    }

    [Fact]
    public void SpriteFadeAndMaterialColorTweenTheMaterialAndCallLua()
    {
        Player.Reset();
        Material atlas = new Material((Shader)null);
        atlas.color = new Color(0.2f, 0.4f, 0.6f, 1);
        UISprite spr = new GameObject("spr").AddComponent<UISprite>();
        spr.material = atlas;
        LuaFunction done = Recorder("mt");

        // Fading to alpha 0 changes only the material's alpha: green stays 0.4. The completion
        // receives the sprite, not its material.
        DoTweenTools.DOSpriteFade(spr, 0, 1, done, "fade");
        Steps(2);
        Assert.InRange(atlas.color.a, 0.01f, 0.99f);
        Steps(2);
        Assert.Equal(0f, atlas.color.a, 3);
        Assert.Equal(0.4f, atlas.color.g, 3);
        AssertCalls("mt", 1, spr, "fade");

        // DOColor takes the material itself, and its completion receives that material as the
        // object argument.
        DoTweenTools.DOColor(atlas, new Color(1, 0, 0.5f, 1), 1, done, "col");
        Steps(4);
        Color c = atlas.color;
        // Components are rounded to three places before comparing, because the tween ends on float
        // arithmetic.
        Assert.Equal(new[] { 1f, 0f, 0.5f, 1f }, new[] { (float)Math.Round(c.r, 3), (float)Math.Round(c.g, 3), (float)Math.Round(c.b, 3), (float)Math.Round(c.a, 3) });
        AssertCalls("mt", 2, atlas, "col");
    }

    [Fact]
    public void TofAndToiReportEachValueThenTheEndWithTheirFlags()
    {
        Player.Reset();
        LuaEnv env = LuaManager.luaEnv;
        // Each callback appends value:flag formatted with %g, so the table keeps the order of
        // calls and 10 prints as 10.
        LuaFunction onF = env.DoString("fv = {} return function(v, f) fv[#fv + 1] = string.format('%g:%g', v, f) end")[0] as LuaFunction;
        LuaFunction onI = env.DoString("iv = {} return function(v, f) iv[#iv + 1] = string.format('%g:%g', v, f) end")[0] as LuaFunction;

        // Both run for one second over six quarter steps. Four updates report the values at 0.25,
        // 0.5, 0.75 and 1 of the range, then exactly one extra call follows, with flag 0 for Tof
        // and 1 for Toi; the sixth step adds nothing.
        DoTweenTools.Tof(0, 10, 1, onF);
        DoTweenTools.Toi(0, 8, 1, onI);
        Steps(6);

        object[] r = env.DoString("return table.concat(fv, ','), table.concat(iv, ',')");
        Assert.Equal("2.5:0,5:0,7.5:0,10:0,10:0", r[0]);
        Assert.Equal("2:0,4:0,6:0,8:0,8:1", r[1]);
    }

    [Fact]
    public void DOCurveMovesAlongEachCurveTypeAndScales()
    {
        Player.Reset();
        LuaFunction done = Recorder("cv");
        Vector3 b = Vector3.zero, c1 = new Vector3(0, 4, 0), c2 = new Vector3(4, 4, 0), e = new Vector3(4, 0, 0);
        GameObject parent = new GameObject("parent");
        parent.transform.position = new Vector3(10, 0, 0);
        // With b at the origin, c1 (0,4,0), c2 (4,4,0) and e (4,0,0), the midpoints are: type 1,
        // halfway from b to e, (2,0,0); type 2, 0.25b + 0.5c1 + 0.25e = (1,2,0); type 3, 0.125b +
        // 0.375c1 + 0.375c2 + 0.125e = (2,3,0). Type 4 is checked at (3, 2.25, 0) midway and ends
        // at (6, 9, 0), not at e.
        Vector3[] mid = { new Vector3(2, 0, 0), new Vector3(1, 2, 0), new Vector3(2, 3, 0), new Vector3(3, 2.25f, 0) };
        Vector3[] end = { e, e, e, new Vector3(6, 9, 0) };
        for (int type = 1; type <= 4; type++)
        {
            GameObject go = new GameObject("curve" + type);
            go.transform.parent = parent.transform;
            CustomTweenCurve comp = go.AddComponent<CustomTweenCurve>();
            // Scale runs from fBeginScale 1 to fEndScale 3 together with the position, so it reads
            // 2 midway.
            comp.fBeginScale = 1;
            comp.fEndScale = 3;
            // Type 3 runs in local coordinates under the parent at x = 10, the others in world ones.
            int posType = type == 3 ? 2 : 1;
            // DOCurve hands back the CustomTweenCurve already on the object rather than a new one.
            Assert.Same(comp, DoTweenTools.DOCurve(go, b, c1, c2, e, 1, type, posType, done, "p" + type));
            // With posType 2 the expected world position is the curve point plus the parent's
            // position.
            Vector3 offset = posType == 2 ? parent.transform.position : Vector3.zero;
            Steps(2);
            Near(mid[type - 1] + offset, go.transform.position);
            Near(new Vector3(2, 2, 2), go.transform.localScale);
            Steps(2);
            Near(end[type - 1] + offset, go.transform.position);
            Near(new Vector3(3, 3, 3), go.transform.localScale);
            AssertCalls("cv", type, go, "p" + type);
        }
    }

    [Fact]
    public void CreateAnimationCurveRejectsMismatchedLengthsAndItsTangentsShapeACurveMove()
    {
        Player.Reset();
        // Null when the declared key count disagrees with the arrays, and also when a tangent
        // array is shorter than the key arrays.
        Assert.Null(DoTweenTools.CreateAnimationCurve(3, new float[] { 0, 1 }, new float[] { 0, 1 }));
        Assert.Null(DoTweenTools.CreateAnimationCurve(2, new float[] { 0, 1 }, new float[] { 0, 1 }, new float[] { 0 }));
        AnimationCurve curve = DoTweenTools.CreateAnimationCurve(2, new float[] { 0, 1 }, new float[] { 0, 1 }, new float[] { 0, 3 }, new float[] { 0, 0 });

        GameObject go = new GameObject("eased");
        // The curve shapes the progress of a move to (4,0,0), so the position is 4 times the
        // curve's value; completion and parameter may be null.
        DoTweenTools.DOCurve(go, Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(4, 0, 0), 1, 1, 1, null, null, 0, 1, false, curve);
        Steps(2);
        // Hermite at 0.5 with end tangent 3: 0.5 - 0.125 * 3 = 0.125 of the way.
        Near(new Vector3(0.5f, 0, 0), go.transform.position);
        Steps(2);
        Near(new Vector3(4, 0, 0), go.transform.position);
    }

    [Fact]
    public void SequencePlaysAppendedTweensInOrderThenCallsItsCompletion()
    {
        Player.Reset();
        GameObject go = new GameObject("seq");
        LuaFunction seqDone = Recorder("sq");
        LuaFunction tweenDone = Recorder("sqt");
        // The sequence's completion receives go and "all"; appended tweens play one after another,
        // each over its own second.
        Sequence seq = DoTweenTools.CreateSequence(seqDone, "all", go);
        DoTweenTools.SeAppendTw(seq, DoTweenTools.DOLocalMove(go, new Vector3(2, 0, 0), 1, tweenDone, "a", 1, 0, 0, true, 0));
        DoTweenTools.SeAppendTw(seq, DoTweenTools.DOLocalMove(go, new Vector3(2, 2, 0), 1, tweenDone, "b", 1, 0, 0, true, 0));

        // Timeline: 0.5 s gives (1,0,0), 1 s ends the first move at (2,0,0), 1.5 s is halfway up
        // the second at (2,1,0), and three more steps reach 2.25 s, past the two-second total.
        Steps(2);
        Near(new Vector3(1, 0, 0), go.transform.localPosition);
        Steps(2);
        Near(new Vector3(2, 0, 0), go.transform.localPosition);
        Steps(2);
        Near(new Vector3(2, 1, 0), go.transform.localPosition);
        AssertCalls("sq", 0, null, null);
        Steps(3);
        Near(new Vector3(2, 2, 0), go.transform.localPosition);
        AssertCalls("sq", 1, go, "all");
        // The completions passed to the appended tweens did not run in this setup; only the
        // sequence's did.
        AssertCalls("sqt", 0, null, null);
    }

    [Fact]
    public void KillTweenerStopsWithoutCompleting()
    {
        Player.Reset();
        GameObject go = new GameObject("killed");
        Tweener t = DoTweenTools.DOLocalMove(go, new Vector3(4, 0, 0), 1, Recorder("kl"), "k", 1, 0, 0, false, 0);
        Steps(2);
        // Killing at the midpoint freezes the object at (2,0,0) and drops the completion entirely.
        DoTweenTools.KillTweener(t);
        Steps(4);
        Near(new Vector3(2, 0, 0), go.transform.localPosition);
        AssertCalls("kl", 0, null, null);
    }

    [Fact]
    public void CurveTogglePauseHoldsAndResumes()
    {
        Player.Reset();
        GameObject go = new GameObject("paused");
        CustomTweenCurve c = DoTweenTools.DOCurve(go, Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(4, 0, 0), 1, 1, 1, Recorder("tp"), "t");
        Steps(2);
        // Pausing at 0.5 s holds the position, and paused time is not counted. After resuming, one
        // quarter step puts it at 0.75 of the way, (3,0,0), and the next step finishes it.
        c.togglePause();
        Assert.True(c.getPause());
        Steps(4);
        Near(new Vector3(2, 0, 0), go.transform.position);
        c.togglePause();
        Assert.False(c.getPause());
        Steps(1);
        Near(new Vector3(3, 0, 0), go.transform.position);
        AssertCalls("tp", 0, null, null);
        Steps(1);
        AssertCalls("tp", 1, go, "t");
    }

    [Fact]
    public void CurveStopWithoutCompleteHoldsAndWithCompleteJumpsToTheEnd()
    {
        Player.Reset();
        GameObject go = new GameObject("stopped");
        CustomTweenCurve c = DoTweenTools.DOCurve(go, Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(4, 0, 0), 1, 1, 1, Recorder("st"), "s");
        Steps(2);
        // stop(false) freezes in place without calling the completion.
        c.stop(false);
        Steps(4);
        Near(new Vector3(2, 0, 0), go.transform.position);
        AssertCalls("st", 0, null, null);

        // play() restarts from the beginning at once, before any step.
        c.play();
        Near(Vector3.zero, go.transform.position);
        Steps(1);
        // stop(true) jumps straight to the end and calls the completion once; later steps do not
        // call it again.
        c.stop(true);
        Near(new Vector3(4, 0, 0), go.transform.position);
        AssertCalls("st", 1, go, "s");
        Steps(4);
        AssertCalls("st", 1, go, "s");
    }

    [Fact]
    public void DOCurveAgainWhileRunningCompletesTheOldCurveWithItsOwnHandler()
    {
        Player.Reset();
        GameObject go = new GameObject("again");
        DoTweenTools.DOCurve(go, Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(4, 0, 0), 1, 1, 1, Recorder("c1"), "one");
        Steps(2);
        // Starting a new curve on the same object while one runs finishes the old one at once,
        // before any further step, with its own completion and parameter; the new curve then runs
        // its full second.
        DoTweenTools.DOCurve(go, Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(0, 4, 0), 1, 1, 1, Recorder("c2"), "two");
        AssertCalls("c1", 1, go, "one");
        AssertCalls("c2", 0, null, null);
        Steps(4);
        Near(new Vector3(0, 4, 0), go.transform.position);
        AssertCalls("c2", 1, go, "two");
    }

    [Fact]
    public void NguiLocalMoveWaitsItsDelayReachesToAndCallsBack()
    {
        Player.Reset();
        GameObject go = new GameObject("ngui");
        // The tween goes from (1,0,0) to (3,0,0) over one second after a 0.5 s delay. The object
        // is placed at the start immediately, and the returned TweenPosition is the component on
        // it.
        TweenPosition tp = NGUITweenTools.DOLocalMove(go, new Vector3(1, 0, 0), new Vector3(3, 0, 0), 1, 0.5f, Recorder("ng"), "n");
        Assert.Same(tp, go.GetComponent<TweenPosition>());
        Near(new Vector3(1, 0, 0), go.transform.localPosition);
        // Nothing moves during the delay. At 1 s the tween is 0.5 s in, halfway at (2,0,0), and by
        // 2 s it has ended.
        Steps(2);
        Near(new Vector3(1, 0, 0), go.transform.localPosition);
        Steps(2);
        Near(new Vector3(2, 0, 0), go.transform.localPosition);
        AssertCalls("ng", 0, null, null);
        Steps(4);
        Near(new Vector3(3, 0, 0), go.transform.localPosition);
        AssertCalls("ng", 1, go, "n");
    }

    [Fact]
    public void CurveMoveWandersInsideTheTargetMatrixBox()
    {
        Player.Reset();
        GameObject go = new GameObject("fish");
        // points[3] is the current destination, which must always lie inside the origin-centred
        // box, while the position may overshoot by the margin.
        CurveMove cm = go.AddComponent<CurveMove>();
        HashSet<Vector3> targets = new HashSet<Vector3>();
        // Control points reach at most 5 units past the box, so the path stays within that margin.
        float m = 5.001f;
        // 900 steps of 0.1 s make 90 seconds, long enough to reach at least three distinct
        // destinations.
        for (int i = 0; i < 900; i++)
        {
            Player.Step(0.1f);
            Vector3 p = go.transform.position, dst = cm.points[3];
            targets.Add(dst);
            Assert.True(Math.Abs(dst.x) <= TargetMatrix.boxWidth / 2 && Math.Abs(dst.y) <= TargetMatrix.boxHeight / 2 && Math.Abs(dst.z) <= TargetMatrix.boxDepth / 2);
            Assert.True(Math.Abs(p.x) <= TargetMatrix.boxWidth / 2 + m && Math.Abs(p.y) <= TargetMatrix.boxHeight / 2 + m && Math.Abs(p.z) <= TargetMatrix.boxDepth / 2 + m, "outside: " + p);
        }
        Assert.True(targets.Count >= 3);
    }

    [Fact]
    public void CurveMoveBirdFollowsPointsPausesResumesFinishesAndWritesItsPoints()
    {
        Player.Reset();
        // The point list is written under CGameSet.resFullPath, so it points at a fresh temporary
        // directory and is restored afterwards.
        string dir = Path.Combine(Path.GetTempPath(), "tween-bird-" + Guid.NewGuid().ToString("N")), saved = CGameSet.resFullPath;
        CGameSet.resFullPath = dir;
        GameObject go = new GameObject("bird");
        CurveMoveBird bird = go.AddComponent<CurveMoveBird>();
        // The seven points run along x from 0 to 6 at fixed y and z, so the bird faces +x and
        // index 3 is the point at x = 3.
        for (int i = 0; i <= 6; i++)
            bird.AddPointToPointList(new Vector3(i, 0.5f, 1.2345f));
        bird.SetMoveTotalTime(2);
        bird.SetPausePointIndex(3);
        bird.SetPauseTime(1);
        bird.SetData("bd");
        List<object> paused = new List<object>(), resumed = new List<object>();
        int finished = 0;
        // The pause and resume callbacks receive the data given to SetData.
        bird.SetPauseCallBack(d => paused.Add(d));
        bird.SetResumeCallBack(d => resumed.Add(d));
        bird.SetFinishCallBack(() => finished++);

        Steps(2);
        Near(new Vector3(0.75f, 0.5f, 1.2345f), go.transform.position);
        Near(new Vector3(1, 0, 0), go.transform.forward);
        // By 1.25 s the bird has reached point 3, called the pause callback once and holds there.
        Steps(3);
        Assert.Equal(new object[] { "bd" }, paused);
        Assert.True(bird.isPause);
        Near(new Vector3(3, 0.5f, 1.2345f), go.transform.position);
        float pausedFor = 0;
        // Steps until the resume callback fires, checking the bird never leaves point 3. It must
        // resume after the one-second pause, within one extra quarter step.
        while (resumed.Count == 0 && pausedFor < 3)
        {
            Player.Step(0.25f);
            pausedFor += 0.25f;
            Near(new Vector3(3, 0.5f, 1.2345f), go.transform.position);
        }
        Assert.Equal(new object[] { "bd" }, resumed);
        Assert.InRange(pausedFor, 1, 1.25f);
        Steps(1);
        Assert.True(go.transform.position.x > 3);

        // The finish callback runs exactly once and leaves the bird on the last point; further
        // steps do not repeat it.
        Steps(4);
        Assert.Equal(1, finished);
        Assert.True(bird.GetIsFinish());
        Near(new Vector3(6, 0.5f, 1.2345f), go.transform.position);
        Steps(4);
        Assert.Equal(1, finished);

        // Setting isWriteToText makes the next update write the points and clear the flag.
        // Coordinates are written with at most three decimals, 1.2345 as 1.235, one point per
        // line.
        bird.isWriteToText = true;
        Steps(1);
        CGameSet.resFullPath = saved;
        string log = File.ReadAllText(Path.Combine(dir, "大厅鸟轨迹"));
        Assert.Contains("\n0,0.5,1.235\n", log);
        Assert.Contains("\n6,0.5,1.235\n", log);
        Assert.False(bird.isWriteToText);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void CurveMoveBirdPauseWithoutCallbackWaitsForResume()
    {
        Player.Reset();
        GameObject go = new GameObject("bird");
        CurveMoveBird bird = go.AddComponent<CurveMoveBird>();
        foreach (Vector3 p in new[] { Vector3.zero, new Vector3(0, 0, 3), new Vector3(3, 0, 3), new Vector3(3, 0, 0) })
            bird.AddPointToPointList(p);
        bird.SetMoveTotalTime(1);
        // With a pause at index 0 and no callbacks set, the bird is still paused at the start
        // after 3 s, so the pause time alone does not end it and Resume does.
        bird.SetPausePointIndex(0);
        bird.SetPauseTime(0.5f);
        Steps(12);
        Assert.True(bird.isPause);
        Near(Vector3.zero, go.transform.position);
        // It faces along the curve's tangent at t = 0.25.
        Near(new Vector3(0.6f, 0, 0.8f), go.transform.forward);
        bird.Resume();
        Steps(1);
        // The four points form a cubic Bézier. 0.25 s of a one-second move gives t = 0.25 and
        // weights 27/64, 27/64, 9/64, 1/64, so x = 3·(9 + 1)/64 = 0.46875 and z = 3·(27 + 9)/64 =
        // 1.6875.
        Near(new Vector3(0.46875f, 0, 1.6875f), go.transform.position);
    }

    [Fact]
    public void AniSpeedControlSetsItsAnimationStateSpeeds()
    {
        Player.Reset();
        GameObject root = new GameObject("root"), child = new GameObject("model");
        child.transform.parent = root.transform;
        Animation anim = child.AddComponent<Animation>();
        anim.AddClip(new AnimationClip(), "swim");
        anim.AddClip(new AnimationClip(), "turn");
        // The control sits on the root while the Animation is on a child. Each update applies
        // m_fAniSetSpeed to every clip's state, so a change shows after the next step.
        AniSpeedControl ctl = root.AddComponent<AniSpeedControl>();
        ctl.m_fAniSetSpeed = 2;
        Steps(1);
        Assert.Equal(2f, anim["swim"].speed);
        Assert.Equal(2f, anim["turn"].speed);
        ctl.m_fAniSetSpeed = 0.5f;
        Steps(1);
        Assert.Equal(0.5f, anim["swim"].speed);
        Assert.Equal(0.5f, anim["turn"].speed);
    }
}
