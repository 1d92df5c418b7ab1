using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class PoolManagerTests
{
    // "Fx/spark": a root holding a particle system child; "Item/box": a mesh renderer child with a material.
    static GameObject Assets2()
    {
        // The pool is static, so it is cleared first; otherwise objects from an earlier test could
        // be handed out.
        PoolManager.ClearPool();
        var spark = new GameObject("spark");
        // A scale of 3 tells a kept prefab scale apart from the reset scale of one.
        spark.transform.localScale = new Vector3(3, 3, 3);
        new GameObject("ps").AddComponent<ParticleSystem>().transform.parent = spark.transform;
        Assets.Add("Fx/spark", spark);
        var box = new GameObject("box");
        var child = new GameObject("mesh");
        child.transform.parent = box.transform;
        child.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Mobile/Diffuse")) { name = "boxmat" };
        Assets.Add("Item/box", box);
        Assets.Add("Tex/skin", new Texture2D(4, 4));
        return spark;
    }

    [Fact]
    public void Pool_loads_caches_hands_out_and_reuses_objects()
    {
        UnityEngine.StandIn.Player.Reset();
        var prefab = Assets2();
        var parent = new GameObject("parent");
        // The 90° turn about y points the parent's forward along +x, which the effect check below
        // relies on.
        parent.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));

        var a = PoolManager.loadGameOject("Fx/spark", parent.transform, new Vector3(1, 2, 3));
        Assert.Equal("spark", a.name);
        Assert.Same(parent.transform, a.transform.parent);
        Assert.Equal(new Vector3(1, 2, 3), a.transform.localPosition);
        // A default load parents the object, sets its local position and resets its scale to one.
        Assert.Equal(Vector3.one, a.transform.localScale);
        var s = PoolManager.loadGameOject("Fx/spark", null, Vector3.zero, false, true, false);
        // These flags keep the prefab's scale of 3.
        Assert.Equal(new Vector3(3, 3, 3), s.transform.localScale);

        // In cache mode the object is parented under the pool manager, not the given parent, and
        // later cache-mode loads return that same object.
        var c1 = PoolManager.loadGameOject("Fx/spark", parent.transform, Vector3.zero, true);
        Assert.Same(PoolManager.Instance().transform, c1.transform.parent);
        Assert.Same(c1, PoolManager.loadGameOject("Fx/spark", null, Vector3.zero, true));
        var copy = PoolManager.loadGameOject("Fx/spark", null, Vector3.zero);
        Assert.NotSame(c1, copy);
        Assert.Equal("spark", copy.name);
        // Loading the path as a GameObject returns the cached instance c1.
        Assert.Same(c1, PoolManager.loadOject("Fx/spark", typeof(GameObject)));
        Assert.IsType<Texture2D>(PoolManager.loadOject("Tex/skin", typeof(Texture2D)));
        Assert.Null(PoolManager.loadOject("Tex/none", typeof(Texture2D)));

        PoolManager.CacheGameOject(a);
        // Once a is cached, instantiating its prefab hands a back. The next call makes a new copy
        // named without a suffix.
        Assert.Same(a, PoolManager.Instantiate(prefab, parent.transform, Vector3.one));
        Assert.Equal("spark", PoolManager.Instantiate(prefab, null, Vector3.zero).name);
        PoolManager.CacheGameOject(a);
        Assert.Same(a, PoolManager.loadGameOject(a));
        // The pool is empty again, so this copy is new, and it takes the parent of the object it
        // was loaded from.
        var next = PoolManager.loadGameOject(a);
        Assert.NotSame(a, next);
        Assert.Same(parent.transform, next.transform.parent);

        var item = PoolManager.loadItemOject("Item/box", "Tex/skin", Vector3.zero);
        var r = item.GetComponentInChildren<Renderer>();
        // The texture goes onto the renderer's instanced material. The prefab's shared material
        // keeps no texture.
        Assert.Same(Resources.Load("Tex/skin"), r.material.mainTexture);
        Assert.Null(((GameObject)Resources.Load("Item/box")).GetComponentInChildren<Renderer>().sharedMaterial.mainTexture);

        var fx = PoolManager.loadEffectOject("Fx/spark", parent.transform, Vector3.zero);
        Assert.True(fx.GetComponentInChildren<ParticleSystem>().transform.forward == new Vector3(1, 0, 0));
        Assert.Equal("spark", PoolManager.PlayEffectObject("Fx/spark", parent.transform, Vector3.zero).name);
        Assert.Null(PoolManager.loadGameOject("Fx/none", null, Vector3.zero));

        var single = PoolManager.CacheSingleOject("Fx/spark");
        // The single cache is keyed by the name after the last slash, so "Other/spark" finds the
        // same object.
        Assert.Same(single, PoolManager.CacheSingleOject("Other/spark"));
        Assert.Same(single, PoolManager.GetSingleOject("spark"));
        Assert.Same(single, PoolManager.loadGameOject("Fx/spark", null, Vector3.zero));
        // RemovePool destroys the object after the step and drops its single-cache entry.
        PoolManager.RemovePool(single);
        Player.Step(0.1f);
        Assert.True(single == null);
        Assert.Null(PoolManager.GetSingleOject("spark"));

        var ps = fx.GetComponentInChildren<ParticleSystem>();
        ps.time = 2f;
        // Resetting the effect rewinds the particle time to zero and plays it.
        PoolManager.resetObjectEffect(fx);
        Assert.Equal(0f, ps.time);
        Assert.True(ps.isPlaying);
    }

    [Fact]
    public void Pool_is_capped_and_removal_and_clearing_destroy_pooled_objects()
    {
        UnityEngine.StandIn.Player.Reset();
        Assets2();
        var objs = new GameObject[4];
        for (int i = 0; i < 4; i++) objs[i] = PoolManager.loadGameOject("Fx/spark", null, Vector3.zero);
        // With a cap of 2, the first two returns are pooled under the manager and the third,
        // objs[2], is destroyed.
        for (int i = 0; i < 3; i++) PoolManager.DestroyAddPool(objs[i], 2);
        Player.Step(0.1f);
        Assert.True(objs[2] == null);
        Assert.Same(PoolManager.Instance().transform, objs[1].transform.parent);

        // The list pool hands out first the object that was added first.
        Assert.Same(objs[0], PoolManager.loadGameOject("Fx/spark", null, Vector3.zero));
        // objs[3] was never pooled, yet removing its pool destroys objs[1], still pooled under the
        // same path.
        PoolManager.RemovePool(objs[3]);
        Player.Step(0.1f);
        Assert.True(objs[1] == null);

        var ui = new GameObject("panel");
        var uiParent = new GameObject("ui");
        ui.transform.parent = uiParent.transform;
        // With these flags the panel keeps its own parent and is only deactivated. ClearPool later
        // destroys it.
        PoolManager.DestroyAddPool(ui, 0, true, true);
        Assert.Same(uiParent.transform, ui.transform.parent);
        Assert.False(ui.activeSelf);
        PoolManager.ClearPool();
        Player.Step(0.1f);
        Assert.True(ui == null);
    }

    [Fact]
    public void Cache_mode_load_of_an_emptied_list_pool_loads_and_caches_anew()
    {
        UnityEngine.StandIn.Player.Reset();
        Assets2();
        PoolManager.DestroyAddPool(PoolManager.loadGameOject("Fx/spark", null, Vector3.zero), 2);
        PoolManager.loadOject("Fx/spark", typeof(GameObject));
        // The list pool is empty after the load above, so cache mode loads a new object and caches
        // it.
        var c = PoolManager.loadGameOject("Fx/spark", null, Vector3.zero, true);
        Assert.Equal("spark", c.name);
        Assert.Same(c, PoolManager.loadGameOject("Fx/spark", null, Vector3.zero, true));
    }

    [Fact]
    public void Pool_coroutines_return_effects_call_back_and_survive_scene_loads()
    {
        UnityEngine.StandIn.Player.Reset();
        Assets2();
        var parent = new GameObject("parent");
        GameObject seen = null;
        Transform seenParent = null;
        object seenP = null;
        // After 0.5 seconds the effect goes back to the pool. The callback gets the object, its
        // original parent still in place, and "p", so it runs before the object is moved under the
        // manager.
        var fx = PoolManager.PlayEffectCorDelegate("Fx/spark", parent.transform, Vector3.zero, 3, 0.5f,
            (o, p) => { seen = o; seenParent = o.transform.parent; seenP = p; }, "p", true);
        var fx2 = PoolManager.PlayEffectCoroutine("Fx/spark", parent.transform, Vector3.zero, 3, 0.2f, false);
        Player.Step(0.3f);
        Assert.Same(PoolManager.Instance().transform, fx2.transform.parent);
        Assert.Null(seen);
        Player.Step(0.3f);
        Assert.Same(fx, seen);
        Assert.Same(parent.transform, seenParent);
        Assert.Equal("p", seenP);
        Assert.Same(PoolManager.Instance().transform, fx.transform.parent);
        Assert.False(fx.activeSelf);

        int calls = 0;
        PoolManager.StartCoroutineLua((self, p) => calls += 100, null, null, 0.2f);
        // Stopping every coroutine before 0.2 seconds pass keeps the first coroutine from adding
        // 100.
        PoolManager.StopAllCoroutineLua();
        PoolManager.StartCoroutineLua((self, p) => calls += (int)p, null, 1, 0.2f);
        // After 0.2 seconds the parent is pooled and deactivated.
        PoolManager.DestroyAddPoolCoroutine(parent, 1, 0.2f, true, false);
        Player.Step(0.3f);
        Assert.Equal(1, calls);
        Assert.False(parent.activeSelf);

        var scene = new GameObject("sceneObj");
        var pm = PoolManager.Instance();
        // Over four steps the scene load destroys the scene object and runs the callback, while
        // the pool manager survives with aop left null.
        pm.StartCoroutine(pm.LoadGameSenceLua("Main", (self, p) => calls++));
        for (int i = 0; i < 4; i++) Player.Step(0.1f);
        Assert.Equal(2, calls);
        Assert.True(scene == null);
        Assert.True(pm != null);
        Assert.Null(pm.aop);
    }
}
