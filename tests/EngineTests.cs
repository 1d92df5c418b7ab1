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
}
