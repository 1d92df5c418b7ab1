using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class CharacterAssemblyTests
{
    /// <summary>
    /// The index order is the part index: submesh p of a built mesh is checked against Parts[p], so
    /// body is 0 and weapon is 4.
    /// </summary>
    static readonly string[] Parts = { "body", "head", "leg", "back", "weapon" };

    /// <summary>
    /// A unit quad from (x,0) to (x+1,1) with four vertices and two triangles. Only x differs
    /// between parts, which lets PartX tell them apart after combining.
    /// </summary>
    internal static Mesh Quad(float x)
    {
        var m = new Mesh();
        m.vertices = new[] { new Vector3(x, 0, 0), new Vector3(x + 1, 0, 0), new Vector3(x, 1, 0), new Vector3(x + 1, 1, 0) };
        m.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        m.triangles = new[] { 0, 2, 1, 2, 3, 1 };
        return m;
    }

    /// <summary>
    /// Every pixel has the same colour, so any point of an atlas region can be compared with pixel
    /// (0,0) of the source texture.
    /// </summary>
    internal static Material Mat(string name, int size, Color c)
    {
        var t = new Texture2D(size, size);
        for (int y = 0; y < size; y++) for (int x = 0; x < size; x++) t.SetPixel(x, y, c);
        var m = new Material(Shader.Find("Mobile/Diffuse")) { name = name, mainTexture = t };
        Assets.Add("Role/" + name, m);
        return m;
    }

    // A part prefab "Role/<name>": EquipmentMesh over a skinned quad bound to root and spine.
    internal static Mesh Part(string name, float x, Material mat)
    {
        var go = new GameObject(name);
        var smr = go.AddComponent<SkinnedMeshRenderer>();
        smr.sharedMesh = Quad(x);
        smr.sharedMaterials = new[] { mat };
        var em = go.AddComponent<EquipmentMesh>();
        em.smr = smr;
        // No skeleton built here has a "tail" bone, so each part is expected to keep only two
        // bones.
        em.bones = new[] { "root", "spine", "tail" };
        em.rootBoneName = "root";
        Assets.Add("Role/" + name, go);
        return smr.sharedMesh;
    }

    /// <summary>
    /// Empties the object pool and the singleton element cache so entries from an earlier test are
    /// not reused. The element manager test shows that a cached material is kept even after a new
    /// one is registered under its name.
    /// </summary>
    internal static void Fresh()
    {
        PoolManager.ClearPool();
        CharacterElementManager.instance.Clear();
    }

    // hero parts at levels 0..levels-1: mesh x = part*10 + level, material colour by part.
    static void Hero(int levels)
    {
        for (int p = 0; p < 5; p++)
        {
            CharacterBuilder.ConfigPartLevelCount("hero", p, levels);
            for (int l = 0; l < levels; l++)
            {
                // The level is padded to three digits: level 1 gives "_001" and level 11 gives
                // "_011".
                string lv = l >= 10 ? "_0" + l : "_00" + l;
                // The body texture is 32 pixels and the others are 16. For example, leg (p = 2) at
                // level 1 gets a mesh at x = 21 and material "hero_leg_001".
                Part("hero_" + Parts[p] + lv + "_skin", p * 10 + l, Mat("hero_" + Parts[p] + lv, p == 0 ? 32 : 16, new Color(p / 4f, 1 - p / 4f, l / 20f, 1)));
            }
        }
    }

    /// <summary>
    /// Only root and spine exist under the named object.
    /// </summary>
    static GameObject Skeleton(string name)
    {
        var go = new GameObject(name);
        var root = new GameObject("root");
        root.transform.parent = go.transform;
        new GameObject("spine").transform.parent = root.transform;
        return go;
    }

    /// <summary>
    /// Reads the first vertex of the submesh's first triangle, which is the quad's (x,0) corner, so
    /// the result is the part*10+level marker.
    /// </summary>
    static float PartX(Mesh m, int sub) => m.vertices[m.GetTriangles(sub)[0]].x;

    [Fact]
    public void Build_combines_each_part_with_its_material_and_bones_and_scales()
    {
        UnityEngine.StandIn.Player.Reset();
        Fresh();
        Hero(2);
        var go = Skeleton("hero");
        // The particle system is placed under the skeleton so that the scaling checks reach it.
        var ps = new GameObject("fx").AddComponent<ParticleSystem>();
        ps.transform.parent = go.transform;
        var b = new CharacterBuilder(go, null, "hero");
        b.initAvatarData(1);
        // build is expected to return the same skeleton object it was given.
        Assert.Same(go, b.build());
        Player.Step(0.1f);

        var smr = go.GetComponent<SkinnedMeshRenderer>();
        // Five quads of four vertices give 20 vertices in five submeshes, one per part, with level
        // 1 from initAvatarData giving x = p*10+1.
        Assert.Equal(5, smr.sharedMesh.subMeshCount);
        Assert.Equal(20, smr.sharedMesh.vertexCount);
        for (int p = 0; p < 5; p++)
        {
            Assert.Equal(p * 10 + 1, PartX(smr.sharedMesh, p));
            Assert.Same(Resources.Load("Role/hero_" + Parts[p] + "_001"), smr.sharedMaterials[p]);
        }
        // The head's triangles are the quad's 0,2,1,2,3,1 shifted by the body's four vertices.
        Assert.Equal(new[] { 4, 6, 5, 6, 7, 5 }, smr.sharedMesh.GetTriangles(1));
        // "tail" is missing on the skeleton: two bones per part.
        Assert.Equal(10, smr.bones.Length);
        Assert.Equal("spine", smr.bones[9].name);

        // After two calls with 2, the transform must be at scale 2, not 4, so the scale is set
        // rather than multiplied.
        b.setScale(2);
        b.setScale(2);
        Assert.Equal(new Vector3(2, 2, 2), go.transform.localScale);
        Assert.Equal(4f, ps.startSize);
        Assert.Equal(20f, ps.startSpeed);
    }

    [Fact]
    public void Part_levels_clamp_share_meshes_keep_own_materials_and_pad_names()
    {
        UnityEngine.StandIn.Player.Reset();
        Fresh();
        Hero(3);
        // Leg (part 2) at level 2 is to take level 0's mesh but keep its own material. The
        // expected leg x is therefore 20, as for level 0, with material "hero_leg_002".
        CharacterBuilder.ConfigPartShareMesh("hero", 2, 2, 0);
        // A setting for another role name must leave the hero build unchanged.
        CharacterBuilder.ConfigPartShareMesh("nobody", 2, 2, 0);
        // Raises the back part to 12 levels, so level 11 ("_011", marked x = 99) becomes
        // reachable.
        CharacterBuilder.ConfigPartLevelCount("hero", 3, 12);
        Part("hero_back_011_skin", 99, Mat("hero_back_011", 16, Color.white));
        var go = Skeleton("hero");
        var b = new CharacterBuilder(go, null, "hero");
        b.initAvatarData(1);
        // Out-of-range indices are expected to clamp. -5 gives body level 0, 9 with three levels
        // gives leg level 2, and 40 with twelve levels gives back level 11. The head keeps level 1
        // from initAvatarData, so its x is 11.
        b.changeEquipIndex(0, -5, false);
        b.changeEquipIndex(2, 9, false);
        b.changeEquipIndex(3, 40, false);
        b.build();

        var smr = go.GetComponent<SkinnedMeshRenderer>();
        Assert.Equal(0f, PartX(smr.sharedMesh, 0));
        Assert.Equal("hero_body_000", smr.sharedMaterials[0].name);
        Assert.Equal(20f, PartX(smr.sharedMesh, 2));
        Assert.Equal("hero_leg_002", smr.sharedMaterials[2].name);
        Assert.Equal(99f, PartX(smr.sharedMesh, 3));
        Assert.Equal("hero_back_011", smr.sharedMaterials[3].name);
        Assert.Equal(11f, PartX(smr.sharedMesh, 1));
    }

    [Fact]
    public void Combined_build_packs_an_atlas_remaps_uvs_and_restores_the_sources()
    {
        UnityEngine.StandIn.Player.Reset();
        Fresh();
        Hero(1);
        var go = Skeleton("hero");
        // With combine set, one mesh and one material are expected, with the part textures packed
        // into an atlas.
        var b = new CharacterBuilder(go, null, "hero") { combine = true };
        b.initAvatarData(0);
        b.build();

        var smr = go.GetComponent<SkinnedMeshRenderer>();
        var mesh = smr.sharedMesh;
        Assert.Equal(1, mesh.subMeshCount);
        // The 30 indices are six per quad for five quads, all in one submesh.
        Assert.Equal(30, mesh.GetTriangles(0).Length);
        Assert.Single(smr.sharedMaterials);
        var atlas = (Texture2D)smr.material.mainTexture;
        // One 32-pixel texture and four 16-pixel ones are expected to fit an atlas 64 pixels wide.
        Assert.Equal(64, atlas.width);
        Vector2[] uv = mesh.uv;
        for (int p = 0; p < 5; p++)
        {
            var src = (Material)Resources.Load("Role/hero_" + Parts[p] + "_000");
            var tex = (Texture2D)src.mainTexture;
            // Vertices follow part order, four per quad, so p*4 and p*4+3 are the corners with uv
            // (0,0) and (1,1). Their span must equal the texture's share of the atlas, for example
            // 16/64 = 0.25 for the head.
            Vector2 lo = uv[p * 4], hi = uv[p * 4 + 3];
            Assert.Equal(tex.width / (float)atlas.width, hi.x - lo.x, 4);
            Assert.Equal(tex.height / (float)atlas.height, hi.y - lo.y, 4);
            Color c = atlas.GetPixel((int)(lo.x * atlas.width), (int)(lo.y * atlas.height));
            Assert.Equal(tex.GetPixel(0, 0), c);
            // The cached source part must keep its own uv (1,1), so the remap is not left on the
            // source mesh.
            var part = CharacterElementManager.instance.GetCharacterElement("hero_" + Parts[p] + "_000_skin");
            Assert.Equal(new Vector2(1, 1), part.Mesh.uv[3]);
        }
    }

    [Fact]
    public void Combined_rebuild_after_a_plain_build_keeps_only_the_atlas_material()
    {
        UnityEngine.StandIn.Player.Reset();
        Fresh();
        Hero(1);
        var go = Skeleton("hero");
        var b = new CharacterBuilder(go, null, "hero");
        b.initAvatarData(0);
        b.build();
        // After switching to combine, the per-part materials of the earlier plain build must not
        // remain next to the atlas.
        b.combine = true;
        b.build();
        Assert.Single(go.GetComponent<SkinnedMeshRenderer>().sharedMaterials);
    }

    [Fact]
    public void Element_manager_loads_once_caches_given_materials_and_clears()
    {
        UnityEngine.StandIn.Player.Reset();
        Fresh();
        var mesh = Part("hero_body_000_skin", 0, Mat("hero_body_000", 8, Color.red));
        var mat = Resources.Load("Role/hero_body_000");
        var mgr = CharacterElementManager.instance;
        // The second call must not load a second copy. Both lookups return one element whose mesh
        // is the prefab's own mesh.
        mgr.CacheElements(new[] { "hero_body_000_skin" }, new[] { "hero_body_000" });
        mgr.CacheElements(new[] { "hero_body_000_skin" }, new[] { "hero_body_000" });
        var e = mgr.GetCharacterElement("hero_body_000_skin");
        Assert.Same(mesh, e.Mesh);
        Assert.Same(e, mgr.GetCharacterElement("hero_body_000_skin"));

        // Re-registers "Role/hero_body_000" with a new material. The manager keeps the first until
        // Clear and then loads the new one.
        var other = Mat("hero_body_000", 8, Color.black);
        Assert.Same(mat, mgr.GetMaterial("hero_body_000"));
        // Unknown names give null rather than throwing.
        Assert.Null(mgr.GetMaterial("missing"));
        Assert.Null(mgr.GetCharacterElement("missing_skin"));
        mgr.Clear();
        Assert.Same(other, mgr.GetMaterial("hero_body_000"));
    }
}

public class CharacterRoleTests
{
    /// <summary>
    /// The prefab has the bones root, spine and hand, and an animator holding idle (1 s) and attack
    /// (0.5 s).
    /// </summary>
    static GameObject RolePrefab()
    {
        var go = new GameObject("role_a");
        var root = new GameObject("root");
        root.transform.parent = go.transform;
        var spine = new GameObject("spine");
        spine.transform.parent = root.transform;
        new GameObject("hand").transform.parent = spine.transform;
        var idle = new AnimationClip { name = "idle", length = 1f };
        var attack = new AnimationClip { name = "attack", length = 0.5f };
        go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(idle, attack);
        Assets.Add("Role/role_a", go);
        return go;
    }

    static void Parts()
    {
        // A body quad at x = 0 and a head quad at x = 10, both with level-000 names.
        CharacterAssemblyTests.Part("hero_body_000_skin", 0, CharacterAssemblyTests.Mat("hero_body_000", 8, Color.red));
        CharacterAssemblyTests.Part("hero_head_000_skin", 10, CharacterAssemblyTests.Mat("hero_head_000", 8, Color.white));
    }

    [Fact]
    public void Role_loads_builds_parts_weapons_and_plays_states()
    {
        UnityEngine.StandIn.Player.Reset();
        CharacterAssemblyTests.Fresh();
        Parts();
        RolePrefab();
        var sword = new GameObject("sword");
        Assets.Add("Weapon/sword", sword);
        var scene = new GameObject("scene");

        // The loaded model keeps the prefab's name and sits under the role's own transform. That
        // transform takes the position, while the model gets scale 2.
        var role = WRoleMono.CreatePlayer2("Role/role_a", scene.transform, new Vector3(1, 0, 0.05f), 2f);
        Assert.Equal("role_a", role.go.name);
        Assert.Same(role.transform, role.go.transform.parent);
        Assert.Equal(new Vector3(1, 0, 0.05f), role.transform.position);
        Assert.Equal(new Vector3(2, 2, 2), role.go.transform.localScale);
        // hand lies two levels below root, so the lookup must search the whole hierarchy.
        var hand = role.GetBoneTrans("hand");
        Assert.Equal("spine", hand.parent.name);

        // An empty name leaves its slot without mesh or material.
        role.BuildRole(new[] { "hero_body_000_skin", "" });
        Assert.Equal(0f, role.smrs[0].sharedMesh.vertices[0].x);
        Assert.Equal(new[] { "root", "spine" }, Array.ConvertAll(role.smrs[0].bones, t => t.name));
        // " (Instance)" is stripped because the renderer may hold a copy of the material.
        Assert.Equal("hero_body_000", role.smrs[0].sharedMaterials[0].name.Replace(" (Instance)", ""));
        Assert.Null(role.smrs[1].material);
        role.ChangePart(1, "hero_head_000_skin");
        Assert.Equal(10f, role.smrs[1].sharedMesh.vertices[0].x);
        // Changing a slot to "" clears its mesh.
        role.ChangePart(1, "");
        Assert.Null(role.smrs[1].sharedMesh);

        var w = role.CreateWeapon("Weapon/sword", "hand");
        Assert.Same(hand, w.transform.parent);
        // A bone name that is not found gives null.
        Assert.Null(role.CreateWeapon("Weapon/sword", "nope"));
        // Bakes the head part into a static mesh offset by (0,5,0). Its first vertex (10,0,0)
        // becomes (10,5,0), normals face -z, and the cached part's own vertices stay at y = 0.
        var off = WRoleMono.CreateRoleWeapone("hero_head_000_skin", new Vector3(0, 5, 0));
        Assert.Equal(new Vector3(10, 5, 0), off.GetComponent<MeshFilter>().mesh.vertices[0]);
        Assert.Equal(new Vector3(0, 0, -1), off.GetComponent<MeshFilter>().mesh.normals[0]);
        Assert.Equal(0f, CharacterElementManager.instance.GetCharacterElement("hero_head_000_skin").Mesh.vertices[0].y);

        // Two parts without combining give one submesh and one material each, and two found bones
        // each, four in all.
        role.BuildEquipments(new[] { "hero_body_000_skin", "hero_head_000_skin" }, new[] { "hero_body_000", "hero_head_000" }, false);
        var eq = role.go.GetComponent<SkinnedMeshRenderer>();
        Assert.Equal(2, eq.sharedMesh.subMeshCount);
        Assert.Equal(2, eq.sharedMaterials.Length);
        Assert.Equal(4, eq.bones.Length);

        // (3,4,0) lies along (6,8,0), whose length is 10, at distance 5. The second call, with
        // limit 1, is expected to give the role's own position.
        Assert.Equal(new Vector3(3, 4, 0), role.GetValidTargetPos(6, 8, 0, 5));
        Assert.Equal(new Vector3(1, 0, 0.05f), role.GetValidTargetPos(2, 0, 0, 1));

        role.init(role.go);
        var eff = new Material(Shader.Find("Fx/Glow"));
        // The returned material is a copy, not the effect passed in, and removing it leaves one
        // material.
        var added = role.AddMaterialEffect(eff);
        Assert.Equal(2, role.smrs[0].materials.Length);
        Assert.NotSame(eff, added[0]);
        role.RemoveMaterialEffect(added);
        Assert.Single(role.smrs[0].materials);

        Assert.True(role.HasAnimState(0, "attack"));
        Assert.False(role.HasAnimState(0, "run"));
        // attack lasts 0.5 s, so at 0.2 s it is playing and not ended, and at 0.6 s it has ended.
        // IsAnimStates is true when any listed name matches.
        role.PlayAnimState(0, "attack", 0);
        Player.Step(0.2f);
        Assert.True(role.IsAnimState(0, "attack"));
        Assert.False(role.IsAnimEnd(0, "attack", 1f));
        Player.Step(0.4f);
        Assert.True(role.IsAnimEnd(0, "attack", 1f));
        Assert.True(role.IsAnimStates(0, new[] { "run", "attack" }));
    }
}

public class CharacterUnitTests
{
    /// <summary>
    /// Adds a child with a MeshRenderer that holds the given shared materials.
    /// </summary>
    static Renderer Child(GameObject parent, string name, params Material[] mats)
    {
        var c = new GameObject(name);
        c.transform.parent = parent.transform;
        var r = c.AddComponent<MeshRenderer>();
        r.sharedMaterials = mats;
        return r;
    }

    static Material M(string n) => new Material(Shader.Find("Mobile/Diffuse")) { name = n };

    [Fact]
    public void Material_effects_add_remove_set_and_restore_the_baseline()
    {
        UnityEngine.StandIn.Player.Reset();
        Material m1 = M("m1"), m2 = M("m2"), m3 = M("m3"), eff = M("eff"), eff2 = M("eff2");
        var go = new GameObject("unit");
        var ra = Child(go, "a", m1);
        var rb = Child(go, "b", m2, m3);
        Child(ra.gameObject, "deep", m1);
        var u = go.AddComponent<WUnitMono>();
        u.init(go);
        // Three renderers exist, counting "deep" under "a", but only two are expected to be
        // collected.
        Assert.Equal(2, u.m_renders.Length);

        var added = u.AddMaterialEffect(eff);
        var added2 = u.AddMaterialEffect(eff2);
        // rb goes from m2, m3 to four materials with the two effects appended. added holds one
        // instance per renderer, so added[1] is rb's third material.
        Assert.Equal(4, rb.materials.Length);
        Assert.NotSame(eff, added[1]);
        Assert.Same(rb.materials[2], added[1]);
        // Removing the first effect drops only its instances and leaves eff2's in place.
        u.RemoveMaterialEffect(added);
        Assert.Equal(new[] { "m1 (Instance)", "eff2 (Instance)" }, Array.ConvertAll(ra.materials, m => m.name));
        Assert.Same(added2[1], rb.materials[2]);

        // SetMaterialEffects replaces the effects rather than adding to them, so rb returns to its
        // baseline m2, m3 followed by eff and eff2.
        u.SetMaterialEffects(new[] { eff, eff2 });
        Assert.Equal(new[] { m2, m3, eff, eff2 }, rb.sharedMaterials);
        u.SetMaterialEffect(eff);
        Assert.Equal(new[] { m1, eff }, ra.sharedMaterials);
        // LessenShaderChange and SetMaterialEffect(null) both return renderers to their baseline
        // shared materials.
        u.LessenShaderChange();
        Assert.Equal(new[] { m2, m3 }, rb.sharedMaterials);
        u.SetMaterialEffect(null);
        Assert.Equal(new[] { m1 }, ra.sharedMaterials);

        // Channels are out of 255: 255 gives 1, 51 gives 0.2, and 256 is expected to come out as
        // 0, as a byte wrap gives. The values go into each renderer's property block, not into the
        // materials.
        u.ShaderChangeColor("_Tint", 255, 0, 256, 51);
        u.ShaderChangeFloat("_Cut", 0.5f);
        var block = new MaterialPropertyBlock();
        rb.GetPropertyBlock(block);
        Assert.Equal(new Color(1, 0, 0, 0.2f), block.GetColor("_Tint"));
        Assert.Equal(0.5f, block.GetFloat("_Cut"));
        // Clearing "_Tint" leaves black in the block.
        u.LessenColorChange("_Tint");
        ra.GetPropertyBlock(block);
        Assert.Equal(Color.black, block.GetColor("_Tint"));
        // Unlike the colour and float changes, the int is expected on the shared material itself.
        u.ShaderChangeInt("_Mode", 3);
        Assert.Equal(3, m3.GetInt("_Mode"));
        Assert.True(u.IsRender());
    }

    [Fact]
    public void Unit_plays_legacy_clips_turns_calls_back_and_switches_particles()
    {
        UnityEngine.StandIn.Player.Reset();
        var go = new GameObject("unit");
        var anim = go.AddComponent<Animation>();
        anim.AddClip(new AnimationClip { name = "idle", length = 1f, wrapMode = WrapMode.Loop }, "idle");
        anim.AddClip(new AnimationClip { name = "hit", length = 0.5f }, "hit");
        var bone = new GameObject("bone");
        bone.transform.parent = go.transform;
        var ps = new GameObject("fx").AddComponent<ParticleSystem>();
        ps.transform.parent = bone.transform;
        var u = go.AddComponent<WUnitMono>();
        u.init(go);
        // With no renderers under the unit, adding an effect gives null.
        Assert.Null(u.AddMaterialEffect(M("x")));

        Assert.True(u.HasAnimState(0, "hit"));
        // The unknown state "missing" must not replace the current "hit".
        u.PlayAnimState(0, "hit", 0);
        u.SetAnimSpeed(2f);
        u.PlayAnimState(0, "missing", 0);
        Assert.Equal("hit", u.curAnimName);
        // At speed 2, 0.1 s plays 0.2 s of the 0.5 s clip, a normalized time of 0.4, which is past
        // 0.3 but short of 1.
        Player.Step(0.1f);
        Assert.True(u.IsAnimState(0, "hit"));
        Assert.False(u.IsAnimEnd(0, "hit", 1f));
        Assert.True(u.IsAnimEnd(0, "hit", 0.3f));
        // 0.2 s more brings the clip to 0.6 s of play, so hit has ended and no longer counts as
        // playing.
        Player.Step(0.2f);
        Assert.False(u.IsAnimStates(0, new[] { "idle", "hit" }));
        Assert.True(u.IsAnimEnd(0, "hit", 1f));
        u.PlayAnimState(0, "idle", 0);
        u.SetAnimEnabled(false);
        Player.Step(0.5f);
        u.SetAnimEnabled(true);
        Player.Step(0.25f);
        Assert.Equal(0.25f, anim["idle"].time, 3); // the paused half second is not played
        // States are listed in the order their clips were added.
        Assert.Equal(new[] { "idle", "hit" }, Enumerable(anim));

        var target = new GameObject("t");
        target.transform.position = new Vector3(5, 0, 0);
        u.LookAtTarget(target.transform);
        Assert.True(go.transform.forward == new Vector3(1, 0, 0));
        // A target at the unit's own position gives no direction, and forward is then expected to
        // be +z.
        target.transform.position = Vector3.zero;
        u.LookAtTarget(target.transform);
        Assert.True(go.transform.forward == new Vector3(0, 0, 1));

        object got = null;
        // The callback receives "done" once 0.5 s have passed: not at 0.3 s, but by 0.6 s.
        u.StartCoroutineLua((self, p) => got = p, u, "done", 0.5f);
        Player.Step(0.3f);
        Assert.Null(got);
        Player.Step(0.3f);
        Assert.Equal("done", got);

        // With (false, true), the single system is returned, left inactive and set to loop. With
        // (true, false), the same system is returned and is active again.
        Assert.Single(WUnitMono.GetActiveParticleSystems(go.transform, false, true));
        Assert.False(ps.gameObject.activeSelf);
        Assert.True(ps.main.loop);
        Assert.Same(ps, WUnitMono.GetActiveParticleSystems(go.transform, true, false)[0]);
        Assert.True(ps.gameObject.activeSelf);

        var hat = new GameObject("hat");
        // The named bone is found below the unit and becomes the object's parent.
        u.SetBoneChild(hat, "bone");
        Assert.Same(bone.transform, hat.transform.parent);
        Assert.Same(bone.transform, u.GetBoneTrans("bone"));
    }

    /// <summary>
    /// Lists state names in the Animation's enumeration order.
    /// </summary>
    static string[] Enumerable(Animation a)
    {
        var l = new System.Collections.Generic.List<string>();
        foreach (AnimationState s in a) l.Add(s.name);
        return l.ToArray();
    }
}
