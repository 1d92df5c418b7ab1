using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine's frame loop driving the first commit's scripts.
public class EngineTests
{
    static readonly Vector3[] Line = { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0) };

    static List<string> CaptureLog()
    {
        var log = new List<string>();
        Application.logMessageReceived += (text, stack, type) => log.Add(text);
        return log;
    }

    [Fact]
    public void FrameLoop_AwakeAtAdd_StartBeforeUpdate_DestroyAtFrameEnd()
    {
        Player.Reset();
        var log = CaptureLog();
        var flock = new GameObject("flock");
        flock.transform.position = new Vector3(0, 10, 0);
        var birdGo = new GameObject("bird");
        birdGo.transform.parent = flock.transform;

        new GameObject("fish").AddComponent<FishCtrl>();
        Assert.Equal(new[] { "FishCtrl Awake" }, log);

        var bird = birdGo.AddComponent<CurveMoveBird>();
        bird.points = new List<Vector3>(Line);
        bird.moveTotalTime = 1;
        bird.isWriteToText = true; // Start clears it before the first Update could write it out
        bool aliveInCallback = false;
        bird.SetFinishCallBack(() => { Object.Destroy(birdGo); aliveInCallback = birdGo != null; });
        Assert.Equal(-1, Application.targetFrameRate);

        Player.Step(0.25f);
        Assert.Equal("FishCtrl Start", log[1]);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.False(bird.isWriteToText);
        Assert.True(birdGo.transform.position == Vector3.zero);
        Assert.True(birdGo.transform.localPosition == new Vector3(0, -10, 0));
        Assert.True(birdGo.transform.forward == Vector3.right);

        Player.Step(0.25f);
        Assert.True(birdGo.transform.position == new Vector3(0.75f, 0, 0));
        flock.SetActive(false); // an inactive parent stops the child's Update
        Player.Step(0.25f);
        Assert.True(birdGo.transform.position == new Vector3(0.75f, 0, 0));
        flock.SetActive(true);

        Player.Step(0.25f);
        Player.Step(0.25f);
        Assert.True(bird != null);
        Player.Step(0.25f); // t passes 1: the finish callback destroys the bird
        Assert.True(aliveInCallback);
        Assert.True(birdGo == null);
        Assert.True(bird == null);
        Assert.Equal(0, flock.transform.childCount);
        Assert.Null(GameObject.Find("bird"));
    }

    [Fact]
    public void Invoke_ResumesPausedBirdAfterScaledSeconds()
    {
        Player.Reset();
        var bird = new GameObject("bird").AddComponent<CurveMoveBird>();
        bird.points = new List<Vector3>(Line);
        bird.moveTotalTime = 1;
        int paused = 0, resumed = 0;
        bird.SetPausePointIndex(0);
        bird.SetPauseTime(0.5f);
        bird.SetPauseCallBack(d => paused++);
        bird.SetResumeCallBack(d => resumed++);
        Time.timeScale = 0.5f;

        Player.Step(0.5f); // scaled 0.25: pauses at point 0 and invokes Resume in 0.5 scaled seconds
        Assert.Equal(1, paused);
        Assert.True(bird.isPause);
        Player.Step(0.5f);
        Assert.Equal(0, resumed);
        Player.Step(0.5f); // scaled time 0.75
        Assert.Equal(1, resumed);
        Assert.False(bird.isPause);
        Assert.True(bird.transform.position == Vector3.zero);
        Player.Step(0.5f);
        Assert.True(bird.transform.position == new Vector3(0.75f, 0, 0));
    }

    [Fact]
    public void Coroutines_SceneLoadKeepsDontDestroyOnLoad_WaitsScaledSeconds_StopWithInactiveOwner()
    {
        Player.Reset();
        var scenery = new GameObject("scenery");
        var pm = PoolManager.Instance();
        int loaded = 0, fired = 0, unitFired = 0;
        pm.StartCoroutine(pm.LoadGameSenceLua("Level2", (s, p) => loaded++));
        Assert.NotNull(pm.aop); // ran up to its first yield

        Player.Step(0.25f); // the load completes at the end of this frame
        Assert.True(scenery == null);
        Assert.True(pm != null);
        Assert.Equal(0, loaded);
        Player.Step(0.25f); // PoolManager.Update sees progress >= 0.9
        Assert.Equal(1, loaded);
        Assert.Null(pm.aop);

        var unit = new GameObject("unit").AddComponent<WUnitMono>();
        unit.StartCoroutineLua((s, p) => unitFired++, null, null, 0.25f);
        unit.gameObject.SetActive(false);
        Time.timeScale = 0.5f;
        PoolManager.StartCoroutineLua((s, p) => fired++, null, null, 0.5f);
        Player.Step(0.5f);
        Assert.Equal(0, fired);
        Player.Step(0.5f);
        Assert.Equal(1, fired);
        unit.gameObject.SetActive(true);
        Player.Step(0.5f);
        Assert.Equal(0, unitFired);
    }

    [Fact]
    public void Instantiate_CopiesPrefabAndRemapsReferencesIntoTheCopy()
    {
        Player.Reset();
        var prefab = new GameObject("EngineUnit");
        var body = new GameObject("body");
        body.transform.parent = prefab.transform;
        body.transform.localPosition = new Vector3(0, 1, 0);
        var unit = prefab.AddComponent<WUnitMono>();
        unit.m_renders = new Renderer[] { body.AddComponent<MeshRenderer>() };
        unit.curAnimName = "run";
        Assets.Add("fx/EngineUnit", prefab);

        Assert.Null(PoolManager.CacheSingleOject("fx/Missing"));
        var go = PoolManager.CacheSingleOject("fx/EngineUnit");
        Assert.Equal("EngineUnit", go.name);
        var copy = go.GetComponent<WUnitMono>();
        Assert.NotSame(unit, copy);
        Assert.Same(go, copy.go);
        Assert.Equal("run", copy.curAnimName);
        Assert.Same(go.transform.FindChild("body").GetComponent<MeshRenderer>(), copy.m_renders[0]);
        Assert.Same(body.GetComponent<MeshRenderer>(), unit.m_renders[0]);
        Assert.Same(go, GameObject.Find("EngineUnit")); // the prefab asset is not in the scene
    }
}
