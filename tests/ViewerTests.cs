/*
 * Tests the packed mesh animation data, the FishCtrl player that shows it, the CVRoot viewer UI
 * and the CAMViewer orbit camera against a stepped player. Test animations come from Frame and
 * Actions and are packed by Packed through AnimData.Compression; FishCtrl and the viewer receive
 * that packed form. The viewer test registers prefabs and animation data in Assets and builds the
 * button and label hierarchy the viewer finds by name. It drives the viewer by invoking button
 * click handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class ViewerTests
{
	// Frame f of action a: vertex 0's x is the marker a + f/10; the rest are awkward values.
	static Vector3[] Frame(int a, int f, float far)
	{
		return new[] {
			new Vector3(a + 0.1f * f, -0.01f, 0.004f),
			new Vector3(-1.236f, 1.236f, -5.104f + f),
			new Vector3(0.004f - a, -0.996f * f, -1.016f * a),
			new Vector3(far - 0.333f * f, -far, far * 0.3f - 0.333f * f),
		};
	}

	/// <summary>
	/// Calling it again with the same arguments gives the same values, which the round-trip test
	/// uses as its expectation.
	/// </summary>
	static List<List<Vector3[]>> Actions(int acts, int frames, float far)
	{
		List<List<Vector3[]>> all = new List<List<Vector3[]>>();
		for (int a = 0; a < acts; a++)
		{
			all.Add(new List<Vector3[]>());
			for (int f = 0; f < frames; f++)
				all[a].Add(Frame(a, f, far));
		}
		return all;
	}

	/// <summary>
	/// Compression moves the vertices into allComVerties and empties verties, so callers get only
	/// the packed form.
	/// </summary>
	static AnimData Packed(int acts, int frames, float far)
	{
		AnimData d = new AnimData { iFishType = "t", verties = Actions(acts, frames, far) };
		d.uv = new Vector2[4];
		d.triangles = new[] { 0, 1, 2, 0, 2, 3 };
		for (int a = 0; a < acts; a++)
			d.animNames.Add("act" + a);
		d.Compression();
		return d;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// A fish whose FishCtrl plays into the mesh of its "fish/fish" child.
	static FishCtrl Fish(out MeshFilter filter)
	{
		GameObject fish = new GameObject("fish");
		GameObject body = Child(Child(fish, "fish"), "fish");
		filter = body.AddComponent<MeshFilter>();
		body.AddComponent<MeshRenderer>();
		return fish.AddComponent<FishCtrl>();
	}

	// far 0 keeps the int layout; far 20 passes 10.23 and switches to the long layout.
	[Theory]
	[InlineData(0f)]
	[InlineData(20f)]
	public void AnimDataRoundTripKeepsEveryFrameWithinRounding(float far)
	{
		Player.Reset();
		AnimData d = Packed(2, 3, far);
		Assert.Equal(2 * 3 * 4 * (far == 0 ? 1 : 2), d.allComVerties.Length); // an int, or a long in two ints, a vertex
		Assert.Empty(d.verties);
		// Decompression rebuilds verties from allComVerties, and every axis must come back within
		// 0.0051 of the original.
		d.Decompression();
		List<List<Vector3[]>> want = Actions(2, 3, far);
		Assert.Equal(2, d.verties.Count);
		for (int a = 0; a < 2; a++)
		{
			Assert.Equal(3, d.verties[a].Count);
			for (int f = 0; f < 3; f++)
				for (int v = 0; v < 4; v++)
				{
					Vector3 got = d.verties[a][f][v], exp = want[a][f][v];
					float err = Math.Max(Math.Abs(got.x - exp.x), Math.Max(Math.Abs(got.y - exp.y), Math.Abs(got.z - exp.z)));
					Assert.True(err <= 0.0051f, $"action {a} frame {f} vertex {v}: {exp.x},{exp.y},{exp.z} came back {got.x},{got.y},{got.z}");
				}
		}
	}

	[Fact]
	public void FishCtrlShowsEachFrameForTwoUpdatesLoopsAndSwitchesAction()
	{
		Player.Reset();
		FishCtrl ctrl = Fish(out MeshFilter filter);
		ctrl.fishAnimData = Packed(2, 3, 0);

		List<double> seen = new List<double>();
		// Each step is 1/30 s and each frame stays for two steps. Action 0 shows frames 0, 1, 2 (x
		// 0, 0.1, 0.2) and loops back to 0; switching at step 8 to action 1 from frame 0 shows x
		// 1, then 1.1.
		for (int i = 0; i < 12; i++)
		{
			if (i == 8)
			{
				ctrl.actIndex = 1;
				ctrl.frame = 0;
			}
			Player.Step(1 / 30f);
			seen.Add(Math.Round(filter.mesh.vertices[0].x, 2));
		}
		Assert.Equal(new[] { 0, 0, 0.1, 0.1, 0.2, 0.2, 0, 0, 1, 1, 1.1, 1.1 }, seen);
	}

	[Fact]
	public void FishCtrlWrapsAFramePastAShorterActionSetFromOutside()
	{
		Player.Reset();
		FishCtrl ctrl = Fish(out MeshFilter filter);
		ctrl.fishAnimData = Packed(2, 3, 0);
		// Five steps leave frame 2 of action 0 showing.
		for (int i = 0; i < 5; i++)
			Player.Step(1 / 30f);
		// verties is filled again once FishCtrl has played. Cutting action 1 to one frame while
		// frame stays 2 makes the next step wrap into range and show that frame, x = 1.
		ctrl.fishAnimData.verties[1].RemoveRange(1, 2);
		Assert.Equal(2, ctrl.frame);
		ctrl.actIndex = 1;
		Player.Step(1 / 30f);
		Assert.Equal(1f, filter.mesh.vertices[0].x, 3);
	}

	[Fact]
	public void ViewerLabelsFollowClicksAndClicksPastEitherEndDoNothing()
	{
		Player.Reset();
		GameObject fish = new GameObject("fish");
		GameObject fishBody = Child(Child(fish, "fish"), "fish");
		fishBody.AddComponent<MeshFilter>();
		fishBody.AddComponent<MeshRenderer>();
		Assets.Add("prefab/fish", fish);
		Assets.Add("AnimData/fish_anim", Packed(2, 3, 0));
		GameObject hero = new GameObject("hero");
		GameObject heroBody = Child(hero, "hero");
		heroBody.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(new[] { "stand", "run", "attack" },
			new[] { new AnimationClip { name = "idle" }, new AnimationClip { name = "run" }, new AnimationClip { name = "attack1" } });
		Child(heroBody, "hero").AddComponent<SkinnedMeshRenderer>();
		Assets.Add("prefab/hero", hero);

		new GameObject("role");
		GameObject ui = new GameObject("ui");
		GameObject panel = Child(ui, "panel");
		foreach (string b in new[] { "btnPreAct", "btnNextAct", "btnReplayAct", "btnPreFish", "btnNextFish" })
			Child(panel, b).AddComponent<UIButton>();
		UILabel act = Child(panel, "label_act").AddComponent<UILabel>();
		UILabel role = Child(panel, "label_fish").AddComponent<UILabel>();
		GameObject go = new GameObject("viewer");
		// Kept inactive while its fields are set, so the viewer has the role list, selection and
		// UI when it activates.
		go.SetActive(false);
		CVRoot root = go.AddComponent<CVRoot>();
		root._RoleList = new List<string> { "fish", "hero" };
		root._roleSel = 0;
		root.uiGO = ui;
		go.SetActive(true);
		Player.Step(1 / 30f);

		// Invokes the button's onClick handler, steps one frame, and returns both label texts
		// joined by |.
		Func<string, string> click = name =>
		{
			GameObject btn = CTools.findObjInChildAll(ui, name);
			UIEventListener.Get(btn).onClick(btn);
			Player.Step(1 / 30f);
			return role.text + "|" + act.text;
		};
		// Expected label prefixes for each role: its name with its place in the list, and whether
		// its actions are mesh frames or skinned-mesh clips.
		string fish1 = "当前角色：fish (1/2)|当前动作(Mesh)：";
		string hero2 = "当前角色：hero (2/2)|当前动作(SkinMesh)：";
		// Previous on the first role or action, and next on the last action, leave both labels
		// unchanged.
		Assert.Equal(fish1 + "act0 (1/2)", click("btnPreFish"));
		Assert.Equal(fish1 + "act0 (1/2)", click("btnPreAct"));
		Assert.Equal(fish1 + "act1 (2/2)", click("btnNextAct"));
		Assert.Equal(fish1 + "act1 (2/2)", click("btnNextAct"));
		// Switching to the hero resets to its first action. Labels show clip names while the
		// animator plays the matching state, with isMove set for run and cleared for attack.
		Assert.Equal(hero2 + "idle (1/3)", click("btnNextFish"));
		Assert.Equal(hero2 + "run (2/3)", click("btnNextAct"));
		Animator animator = root._Role.GetComponentInChildren<Animator>();
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("run") && animator.GetBool("isMove"));
		Assert.Equal(hero2 + "attack1 (3/3)", click("btnNextAct"));
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("attack") && !animator.GetBool("isMove"));
		Assert.Equal(hero2 + "attack1 (3/3)", click("btnNextAct"));
		Assert.Equal(hero2 + "attack1 (3/3)", click("btnReplayAct"));
		// Next past the last role does nothing, and going back to the fish resets its action to
		// act0.
		Assert.Equal(hero2 + "attack1 (3/3)", click("btnNextFish"));
		Assert.Equal(hero2 + "run (2/3)", click("btnPreAct"));
		Assert.Equal(fish1 + "act0 (1/2)", click("btnPreFish"));
		// After the switches there is one FishCtrl under role, inactive ones included.
		Assert.Single(GameObject.Find("role").GetComponentsInChildren<FishCtrl>(true));
	}

	// Unity's Euler(pitch, yaw, 0) * (0, 0, -r), looking at (0, 1, 0).
	static void AssertCamera(CAMViewer cam, double pitch, double yaw, double r)
	{
		// Converts degrees to radians and rotates (0,0,-r) by pitch then yaw for the expected
		// position; the expected forward is the unit vector from there to (0,1,0).
		double p = pitch * Math.PI / 180, y = yaw * Math.PI / 180;
		double[] want = { -r * Math.Cos(p) * Math.Sin(y), r * Math.Sin(p), -r * Math.Cos(p) * Math.Cos(y) };
		Vector3 pos = cam.transform.position, fwd = cam.transform.forward;
		double[] look = { -want[0], 1 - want[1], -want[2] };
		double len = Math.Sqrt(look[0] * look[0] + look[1] * look[1] + look[2] * look[2]);
		Assert.True(Math.Abs(pos.x - want[0]) + Math.Abs(pos.y - want[1]) + Math.Abs(pos.z - want[2]) < 1e-3,
			$"camera at {pos.x},{pos.y},{pos.z}, want {want[0]},{want[1]},{want[2]}");
		Assert.True(Math.Abs(fwd.x - look[0] / len) + Math.Abs(fwd.y - look[1] / len) + Math.Abs(fwd.z - look[2] / len) < 1e-3);
	}

	[Fact]
	public void CameraOrbitsOnDragWithPitchClampedAndZoomsOnWheel()
	{
		Player.Reset();
		CAMViewer cam = new GameObject("cam").AddComponent<CAMViewer>();
		// The camera starts at pitch 40, yaw 0 and distance 12.
		AssertCamera(cam, 40, 0, 12);
		InputState.mousePosition = new Vector3(100, 100, 0);
		InputState.SetMouseButton(0, true);
		// The press frame leaves the camera unchanged. Moving by (+200, -50) then adds 30 degrees
		// of yaw and 10 of pitch: 0.15 degrees per pixel across and 0.2 per pixel down.
		Player.Step(1 / 30f);
		AssertCamera(cam, 40, 0, 12);
		InputState.mousePosition = new Vector3(300, 50, 0);
		Player.Step(1 / 30f);
		AssertCamera(cam, 50, 30, 12);
		// A further 450 pixels down would add 90 degrees, but pitch clamps at 85.
		InputState.mousePosition = new Vector3(300, -400, 0);
		Player.Step(1 / 30f);
		AssertCamera(cam, 85, 30, 12);
		InputState.SetMouseButton(0, false);
		InputState.mousePosition = new Vector3(0, 0, 0);
		// The wheel axis stays set across steps. Each step at -0.1 adds 0.5 to the distance, and
		// six more steps would pass 15, where it caps.
		InputState.SetAxis("Mouse ScrollWheel", -0.1f);
		Player.Step(1 / 30f);
		AssertCamera(cam, 85, 30, 12.5);
		for (int i = 0; i < 6; i++)
			Player.Step(1 / 30f);
		AssertCamera(cam, 85, 30, 15);
		// Scrolling at +0.1 takes 0.5 off per step; thirty steps would go below 1.5, the lower
		// limit.
		InputState.SetAxis("Mouse ScrollWheel", 0.1f);
		Player.Step(1 / 30f);
		AssertCamera(cam, 85, 30, 14.5);
		for (int i = 0; i < 30; i++)
			Player.Step(1 / 30f);
		AssertCamera(cam, 85, 30, 1.5);
	}
}
