using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

// The host's part for `viewer`: builds the role viewer scene CVRoot expects, with blank placeholder
// art in Resources, then clicks the named buttons and prints both labels after each click.
public static class ViewerMode
{
	static readonly string[] Buttons = { "btnPreAct", "btnNextAct", "btnReplayAct", "btnPreFish", "btnNextFish" };

	public static int Run(string[] buttonNames)
	{
		AddVertexRole("m_001", 0.5f, "idle", "run", "attack");
		AddAnimatorRole("hero", new[] { "stand", "run", "attack" }, "idle", "run", "attack1");
		AddVertexRole("m_023", 6f, "run", "dead");

		new GameObject("role");
		GameObject ui = new GameObject("UI Root");
		GameObject panel = Child(ui, "Panel");
		foreach (string b in Buttons)
			Child(panel, b).AddComponent<UIButton>();
		UILabel actLabel = Child(panel, "label_act").AddComponent<UILabel>();
		UILabel fishLabel = Child(panel, "label_fish").AddComponent<UILabel>();

		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<CAMViewer>();

		// Inactive while the scene's field values go in, as a loaded scene has them before Awake.
		GameObject viewer = new GameObject("CVRoot");
		viewer.SetActive(false);
		CVRoot root = viewer.AddComponent<CVRoot>();
		root._RoleList = new List<string> { "m_001", "hero", "m_023" };
		root._roleSel = 0;
		root.uiGO = ui;
		viewer.SetActive(true);

		Player.RunFor(0.2f);
		Console.WriteLine("start: " + fishLabel.text + " | " + actLabel.text);
		foreach (string name in buttonNames)
		{
			GameObject btn = Array.IndexOf(Buttons, name) >= 0 ? CTools.findObjInChildAll(ui, name) : null;
			if (btn == null)
			{
				Console.Error.WriteLine("no button " + name + "; buttons: " + string.Join(" ", Buttons));
				return 2;
			}
			UIEventListener.Get(btn).onClick(btn);
			Player.RunFor(0.2f);
			Console.WriteLine(name + ": " + fishLabel.text + " | " + actLabel.text);
		}
		Player.Quit();
		return 0;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// A vertex-animated role: prefab root/name/name with MeshFilter and MeshRenderer, and its packed
	// AnimData: a quad that swells over four frames of each action.
	static void AddVertexRole(string name, float size, params string[] acts)
	{
		GameObject prefab = new GameObject(name);
		GameObject body = Child(Child(prefab, name), name);
		body.AddComponent<MeshFilter>();
		body.AddComponent<MeshRenderer>();
		Assets.Add("prefab/" + name, prefab);

		AnimData anim = new AnimData();
		anim.iFishType = name;
		anim.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		anim.triangles = new[] { 0, 1, 2, 0, 2, 3 };
		for (int a = 0; a < acts.Length; a++)
		{
			anim.animNames.Add(acts[a]);
			List<Vector3[]> frames = new List<Vector3[]>();
			for (int f = 0; f < 4; f++)
			{
				float w = size * (1 + 0.1f * f * (a + 1));
				frames.Add(new[] { new Vector3(-w, 0, -w), new Vector3(w, 0, -w), new Vector3(w, w, w), new Vector3(-w, w, w) });
			}
			anim.verties.Add(frames);
		}
		anim.Compression();
		Assets.Add("AnimData/" + name + "_anim", anim);
	}

	// A role played by an Animator on root/name, whose controller lists the clips under its states.
	static void AddAnimatorRole(string name, string[] states, params string[] clips)
	{
		GameObject prefab = new GameObject(name);
		GameObject body = Child(prefab, name);
		AnimationClip[] list = new AnimationClip[clips.Length];
		for (int i = 0; i < clips.Length; i++)
			list[i] = new AnimationClip { name = clips[i] };
		body.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(states, list);
		Child(body, name).AddComponent<SkinnedMeshRenderer>();
		Assets.Add("prefab/" + name, prefab);
	}
}
