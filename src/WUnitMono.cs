/*
 * Wraps a unit's GameObject so Lua-facing code can drive its animation, shader parameters and
 * material layers. init must run first: it gathers the renderers on the object's direct children,
 * snapshots their shared materials into m_orginMaterials and finds an Animator or legacy
 * Animation. The material and shader methods return early while m_renders is still null. The
 * animation queries consult the Animator first and fall back to the legacy Animation only when no
 * Animator exists. Color and float changes go through one reused MaterialPropertyBlock, while the
 * material-effect methods swap renderer material arrays, with AddMaterialEffect tracking the
 * instances it adds in addMatLists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using XLua;

/// <summary>
/// 单位的基类类型
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class WUnitMono : MonoBehaviour
{
    /// <summary>
    /// 单位对象类型
    /// </summary>
    public object unitObj;

    /// <summary>
    /// 对象本身
    /// </summary>
    public GameObject go;

    /// <summary>
    /// Returns every ParticleSystem under trans, whatever the isActive flag. isLoop only ever turns
    /// looping on and never off, while isActive switches each system's own GameObject on or off.
    /// </summary>
    public static ParticleSystem[] GetActiveParticleSystems(Transform trans, bool isActive, bool isLoop)
    {
        // Passing true includes systems on inactive objects, so systems hidden earlier can be
        // found and shown again.
        ParticleSystem[] particleSystems = trans.GetComponentsInChildren<ParticleSystem>(true);
        
        for (int i = 0; i < particleSystems.Length; i++)
        {
            if (isLoop)
            {
                var main = particleSystems[i].main;
                main.loop = true;
            }
            if (isActive)
            {
                particleSystems[i].gameObject.SetActive(true);
            }
            else
            {
                particleSystems[i].gameObject.SetActive(false);
            }
        }
        return particleSystems;
    }
    // 自动动画控制器组件
    public Animator animator;
    // cocos动画的控制组件
    public Animation animation;

    //材质相关
    public Renderer[] m_renders;
    /// <summary>
    /// The sharedMaterials of each renderer as they were at init time, indexed like m_renders.
    /// Restoring or rebuilding material arrays starts from this snapshot.
    /// </summary>
    public Material[][] m_orginMaterials;
    //添加的材质队列
    private List<Material>[] addMatLists;
    /// <summary>
    /// Reused for every renderer so that no block is allocated per call. It is created in Awake, so
    /// the property-block methods need Awake to have run.
    /// </summary>
    private MaterialPropertyBlock prop;

    //当前播放动画
    public string curAnimName = "idle";

    //默认颜色
    public Color defaultColor = Color.black;

    /// <summary>
    /// Caches the GameObject and creates the property block used by the color and float setters.
    /// </summary>
    protected virtual void Awake()
    {
        go = base.gameObject;
        //给属性板进行初始化
        prop = new MaterialPropertyBlock();
    }
    /// <summary>
    /// Calls the Lua function once after time seconds of scaled game time. The returned handle can
    /// be passed to StopCoroutine, and the call is also dropped if this object is deactivated or
    /// destroyed before the wait ends.
    /// </summary>
    public Coroutine StartCoroutineLua(DelegateLuaMethod luaMethod, object self, object parame, float time)
    {
        return StartCoroutine(CoroutineLuaMethod(luaMethod, self, parame, time));
    }

    public IEnumerator CoroutineLuaMethod(DelegateLuaMethod luaMethod, object self, object parame, float time)
    {
        yield return new WaitForSeconds(time);
        luaMethod(self, parame);
    }


    /// <summary>
    /// Marked CSharpCallLua so that XLua can bind a Lua function to this delegate type.
    /// </summary>
    [CSharpCallLua]
    public delegate void DelegateLuaMethod(object self, object parame);

    /// <summary>
    /// 初始化实体
    /// </summary>
    /// <param name="obj"></param>
    public void init(GameObject obj, string colorParam = "_Color")
    {
        // Only direct children are searched. Renderers on obj itself or on deeper descendants are
        // not collected.
        Transform trans = obj.transform;
        // Sized for the worst case, then compacted. For example, four children of which two have a
        // Renderer give an m_renders of length 2.
        Renderer[] renders = new Renderer[trans.childCount];

        Renderer rend;
        int index = 0;

        for (int i = 0; i < trans.childCount; i++)
        {
            rend = trans.GetChild(i).GetComponent<Renderer>();
            if (rend != null)
            {
                renders[index] = rend;
                index++;
            }
        }
        // When no child has a renderer, m_renders is left as it was, so it stays null on a first
        // call.
        if (index > 0)
        {
            m_renders = new Renderer[index];
            System.Array.Copy(renders, m_renders, index);
        }

        if (m_renders != null)
        {
            m_orginMaterials = new Material[m_renders.Length][];
            addMatLists = new List<Material>[m_renders.Length];
            for (int i = 0; i < m_renders.Length; i++)
            {
                addMatLists[i] = new List<Material>(2);
                rend = m_renders[i];
                // This stores references to the shared material assets, not copies, so later
                // restores reuse those same assets.
                m_orginMaterials[i] = rend.sharedMaterials;
            }
        }
        // Either component may be absent, and the animation methods check both for null.
        animator = obj.GetComponent<Animator>();
        animation = obj.GetComponent<Animation>();
    }

    public void LookAtTarget(Transform targetTrans)
    {
        Vector3 dirNorm = (targetTrans.position - this.transform.position);

        // A target at exactly the same position gives a zero direction, which LookRotation cannot
        // use, so the rotation is reset to identity instead.
        if (dirNorm == Vector3.zero)
        {
            this.transform.rotation = Quaternion.identity;
        }
        else
        {
            this.transform.rotation = Quaternion.LookRotation(dirNorm);
        }
    }

    //攻击动画播放速度
    public float runStateSpeed = 1f;
    public void SetRunStateSpeed(float speed)
    {
        this.runStateSpeed = speed;
    }

    //当前动画播放速度
    public float stateSpeed = 1f;

    /// <summary>
    /// 播放状态开关
    /// </summary>
    /// <param name="isEnabled"></param>
    public void SetAnimEnabled(bool isEnabled)
    {
        if (animator != null)
        {
            animator.enabled = isEnabled;
        }

        if (animation != null)
        {
            animation.enabled = isEnabled;
        }
    }

    /// <summary>
    /// With a legacy Animation, only the clip named by curAnimName changes speed. Clips started
    /// later keep their own speed. stateSpeed records the last value requested.
    /// </summary>
    public void SetAnimSpeed(float speed)
    {
        if (animator != null)
        {
            animator.speed = speed;
        }

        if (animation != null && animation[curAnimName] != null)
        {
            animation[curAnimName].speed = speed;
        }
        stateSpeed = speed;
    }

    /// <summary>
    /// 动画状态切换（动画状态名称一定要对应）
    /// </summary>
    /// <param name="layer"></param>
    /// <param name="stateName"></param>
    /// <param name="startTime"></param>
    public virtual void PlayAnimState(int layer, string stateName, float startTime)
    {
        if (animator != null)
        {
            // A startTime of zero restarts the state from its beginning on the given layer. Any
            // other value calls Play with the state name alone, so startTime itself is never
            // forwarded.
            if (startTime == 0)
            {
                animator.Play(stateName, layer, startTime);
            }
            else
            {
                animator.Play(stateName);
            }
        }

        if (animation != null)
        {
            // An unknown clip name returns here and leaves curAnimName unchanged.
            if (animation[stateName] == null)
            {
                return;
            }
            if (startTime == 0)
            {
                animation[stateName].time = 0;
            }
            animation.Play(stateName);
            // SetAnimSpeed reads this name, so it is only updated on the legacy Animation path.
            curAnimName = stateName;
        }
    }

    /// <summary>
    /// 是否有特定动画状态
    /// </summary>
    /// <param name="stateName"></param>
    public bool HasAnimState(int layer, string stateName)
    {
        // When an Animator exists, the legacy Animation is never checked, even if it holds the
        // clip.
        if (animator != null)
        {
            bool b = AnimatorCtrlState.hasState(animator, stateName);
            if (b)
            {
                return true;
            }
            return false;
        }

        if (animation != null)
        {
            AnimationClip clip = animation.GetClip(stateName);
            if (clip != null)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// 是否是特定动画状态
    /// </summary>
    /// <param name="stateName"></param>
    public bool IsAnimState(int layer, string stateName)
    {
        if (animator != null)
        {
            if (animator.GetCurrentAnimatorStateInfo(layer).IsName(stateName))
            {
                return true;
            }
            return false;
        }

        if (animation != null)
        {
            if (animation.IsPlaying(stateName))
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool IsAnimStates(int layer, string[] stateNames)
    {
        // Returns true if the current state matches any of the names. An empty array returns
        // false.
        if (animator != null)
        {
            AnimatorStateInfo info;
            for (int i = 0; i < stateNames.Length; i++)
            {
                info = animator.GetCurrentAnimatorStateInfo(layer);
                if (info.IsName(stateNames[i]))
                {
                    return true;
                }
            }
            return false;
        }

        if (animation != null)
        {
            for (int i = 0; i < stateNames.Length; i++)
            {
                if (animation.IsPlaying(stateNames[i]))
                {
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// 动画状态是否结束
    /// </summary>
    /// <param name="layer"></param>
    /// <param name="stateName"></param>
    /// <param name="normalizedTime"></param>
    /// <returns></returns>
    public virtual bool IsAnimEnd(int layer, string stateName, float normalizedTime)
    {
        if (animator != null)
        {
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(layer);
            // normalizedTime counts completed loops in its integer part. For example, with a
            // threshold of 0.9, a state at 0.95 or at 2.3 counts as ended, but one at 0.5 does
            // not, and neither does any other state.
            if (info.IsName(stateName) && info.normalizedTime >= normalizedTime)
            {
                return true;
            }
            return false;
        }
        if (animation != null)
        {
            // For legacy clips, a clip that is not playing counts as ended, so an unknown or
            // already finished name also returns true.
            if (animation.IsPlaying(stateName))
            {
                AnimationState state = animation[stateName];
                if (!state.enabled || state.normalizedTime >= normalizedTime)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// 当前模型显示状态
    /// </summary>
    public bool IsRender()
    {
        if (m_renders != null && m_renders.Length > 0)
        {
            // Only the first renderer is tested. isVisible is true when any camera renders it.
            return m_renders[0].isVisible;
        }
        return false;
    }

    /// <summary>
    /// 设置颜色
    /// </summary>
    /// <param name="param"></param>
    public void ShaderChangeColor(string param, int r, int g, int b, int a)
    {
        if (m_renders == null)
        {
            return;
        }
        for (int i = 0; i < m_renders.Length; i++)
        {
            // Reading the block first keeps the values other calls have already set on this
            // renderer, so only param is overwritten.
            m_renders[i].GetPropertyBlock(prop);
            // Each int is cast to a byte, which wraps values outside 0 to 255. For example, 256
            // becomes 0 and -1 becomes 255.
            prop.SetColor(param, new Color32((byte)r, (byte)g, (byte)b, (byte)a));
            m_renders[i].SetPropertyBlock(prop);
        }
    }
    /// <summary>
    /// Shader的参数进行设置
    /// </summary>
    /// <param name="param"></param>
    /// <param name="value"></param>
    public void ShaderChangeFloat(string param, float value)
    {
        if (m_renders == null)
        {
            return;
        }
        for (int i = 0; i < m_renders.Length; i++)
        {
            m_renders[i].GetPropertyBlock(prop);
            prop.SetFloat(param, value);
            m_renders[i].SetPropertyBlock(prop);
        }
    }
    public void ShaderChangeInt(string param, int value)
    {
        if (m_renders == null)
        {
            return;
        }
        for (int i = 0; i < m_renders.Length; i++)
        {
            // Unlike the property-block setters, this writes to the shared material assets. Every
            // renderer using those materials sees the change.
            Material[] mats = m_renders[i].sharedMaterials;
            if (mats != null)
            {
                for (int j = 0; j < m_orginMaterials[i].Length; j++)
                {
                    if (mats[j] != null)
                    {
                        mats[j].SetInt(param, value);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 继续颜色变换
    /// </summary>
    public void LessenShaderChange()
    {
        if (m_renders == null)
        {
            return;
        }
        for (int i = 0; i < m_renders.Length; i++)
        {
            // Restores the init snapshot and clears the record of added materials, which undoes
            // every effect added by the material-effect methods.
            m_renders[i].materials = m_orginMaterials[i];
            addMatLists[i].Clear();
        }
    }
    /// <summary>
    /// 继续颜色变换
    /// </summary>
    /// <param name="param"></param>
    public void LessenColorChange(string param)
    {
        if (m_renders == null)
        {
            return;
        }
        for (int i = 0; i < m_renders.Length; i++)
        {
            m_renders[i].GetPropertyBlock(prop);
            // Resets to defaultColor, which is black unless it has been changed, not to the value
            // the material itself holds.
            prop.SetColor(param, defaultColor);
            m_renders[i].SetPropertyBlock(prop);
        }
    }
    /// <summary>
    /// 返回当前主体的当前骨头点
    /// </summary>
    /// <param name="boneName"></param>
    /// <returns></returns>
    public virtual Transform GetBoneTrans(string boneName)
    {
        // Inactive transforms are skipped, and the root itself is included. When names repeat, the
        // first match in hierarchy order wins.
        Transform[] allTran = go.GetComponentsInChildren<Transform>();
        for (int i = 0; i < allTran.Length; i++)
        {
            if (allTran[i].name.Equals(boneName))
            {
                return allTran[i];
            }
        }

        return null;
    }
    /// <summary>
    /// 设置对象挂到胸口骨骼的子节点
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="boneName"></param>
    public virtual void SetBoneChild(GameObject obj, string boneName)
    {
        Transform myTrans = obj.transform;
        Transform[] allTran = go.GetComponentsInChildren<Transform>();
        for (int i = 0; i < allTran.Length; i++)
        {
            if (allTran[i].name.Equals(boneName))
            {
                // Parenting keeps the world pose, so the local values are reset afterwards to snap
                // obj onto the bone with unit scale. If no bone matches, obj is not moved.
                myTrans.parent = allTran[i];
                myTrans.localPosition = Vector3.zero;
                myTrans.localRotation = Quaternion.identity;
                myTrans.localScale = Vector3.one;
                break;
            }
        }
        return;
    }

    public virtual void SetMaterialEffect(Material effMat)
    {
        if (m_renders == null)
        {
            return;
        }
        Renderer renderer = null;
        for (int i = 0; i < m_renders.Length; i++)
        {
            renderer = m_renders[i];
            if (renderer.material != null)
            {
                if (effMat == null)
                {
                    // A null effMat drops every extra material and returns to the snapshot.
                    renderer.materials = m_orginMaterials[i];
                }
                else
                {
                    // The array is rebuilt from the snapshot, not from the current materials. One
                    // effect replaces any earlier ones: two originals plus effMat give three
                    // slots.
                    Material[] materials = new Material[m_orginMaterials[i].Length + 1];
                    Array.Copy(m_orginMaterials[i], materials, m_orginMaterials[i].Length);
                    materials[materials.Length - 1] = effMat;
                    renderer.materials = materials;
                }
            }
        }
    }

    public virtual Material[] AddMaterialEffect(Material effMat)
    {
        if (m_renders == null)
        {
            return null;
        }
        Renderer renderer = null;
        Material[] mats = new Material[m_renders.Length];
        int matIndex = 1;
        for (int i = 0; i < m_renders.Length; i++)
        {
            renderer = m_renders[i];
            // Unlike SetMaterialEffect, this appends to the renderer's current materials. Repeated
            // calls stack: two materials become three, then four.
            Material[] materials = new Material[renderer.materials.Length + 1];
            Array.Copy(renderer.materials, materials, renderer.materials.Length);
            matIndex = materials.Length - 1;
            materials[matIndex] = effMat;
            renderer.materials = materials;
            // This stores the element read back from the renderer rather than effMat, because
            // RemoveMaterialEffect looks for exactly these entries by reference.
            mats[i] = renderer.materials[matIndex];
            addMatLists[i].Add(mats[i]);
        }
        return mats;
    }

    /// <summary>
    /// effMats is expected to be an array returned by AddMaterialEffect, holding one entry per
    /// renderer in m_renders order, since entry i is only looked for on renderer i.
    /// </summary>
    public virtual void RemoveMaterialEffect(Material[] effMats)
    {
        if (m_renders == null)
        {
            return;
        }
        if (effMats == null)
        {
            return;
        }
        for (int i = 0; i < m_renders.Length; i++)
        {
            Material[] mats = m_renders[i].materials;

            for (int j = 0; j < mats.Length; j++)
            {
                // Only the first matching slot is removed per renderer. A renderer that no longer
                // holds its entry is left unchanged.
                if (mats[j] == effMats[i])
                {
                    addMatLists[i].Remove(effMats[i]);
                    // For example, three materials with a match at j = 1 give a new array of two:
                    // slot 0 is copied first, then slot 2 moves down into slot 1.
                    Material[] materials = new Material[mats.Length - 1];
                    if (j > 0)
                    {
                        //前面没有就不copy了
                        Array.Copy(mats, materials, j);
                    }
                    if (mats.Length - j - 1 > 0)
                    {
                        Array.Copy(mats, j + 1, materials, j, mats.Length - j - 1);
                    }
                    m_renders[i].materials = materials;
                    break;
                }
            }
        }
    }

    public virtual void SetMaterialEffects(Material[] effMats)
    {
        if (m_renders == null)
        {
            return;
        }
        Renderer renderer = null;
        for (int i = 0; i < m_renders.Length; i++)
        {
            renderer = m_renders[i];
            if (renderer.material != null)
            {
                if (effMats == null)
                {
                    renderer.materials = m_orginMaterials[i];
                }
                else
                {
                    // The result is the snapshot followed by every effect, so two originals and
                    // three effects give five slots. A null effMats restores the snapshot.
                    Material[] materials = new Material[m_orginMaterials[i].Length + effMats.Length];
                    Array.Copy(m_orginMaterials[i], materials, m_orginMaterials[i].Length);
                    Array.Copy(effMats, 0, materials, m_orginMaterials[i].Length, effMats.Length);
                    renderer.materials = materials;
                }
            }
        }
    }
}
