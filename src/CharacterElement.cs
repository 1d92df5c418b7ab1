/*
 * Assembles a character from named equipment parts into one skinned mesh on a given GameObject,
 * and caches the loaded parts and materials. Part names come from static per-character
 * configuration (a level count and shared-mesh remaps), which must be registered before
 * initAvatarData or changeEquipIndex reads it. build then asks the shared CharacterElementManager
 * instance for each part's mesh and material. It combines the meshes into the object's
 * SkinnedMeshRenderer, binds bones by transform name, and can pack every part texture into one
 * atlas material. The manager loads parts and materials through PoolManager under resourcePath and
 * keeps them in dictionaries until Clear.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/**
 * 角色构建器
 */
public class CharacterBuilder{
	public const int EQUIP_AVATAR_BODY = 0;
	public const int EQUIP_AVATAR_HEAD = 1;
	public const int EQUIP_AVATAR_LEG = 2;
    public const int EQUIP_AVATAR_BACK = 3;
    public const int EQUIP_AVATAR_WEAPON = 4;

	/// <summary>
	/// Keyed by character name, an underscore and the part index (name "x" and part 2 give "x_2");
	/// shared by every builder.
	/// </summary>
	private static Hashtable partConfigs = new Hashtable();

    private List<GameObject> effectObjs = new List<GameObject>();

	public GameObject go;
	
	private string name;

	/// <summary>
	/// elements and materials run in parallel: index i holds the model name and material name of
	/// the same part.
	/// </summary>
	private List<string> elements;
    private List<string> materials;
	private GameObject prototype;

    private const int COMBINE_TEXTURE_MAX = 512;
    private const string COMBINE_DIFFUSE_TEXTURE = "_MainTex";

    /// <summary>
    /// levelCount caps the usable level; shareMeshConfig maps a level to another level whose mesh
    /// it reuses, with int keys and values.
    /// </summary>
    private class PartConfig
    {
		public int levelCount;
		public Hashtable shareMeshConfig = new Hashtable();
    }
		
	/// <summary>
	/// The part lists start empty; initAvatarData or addElement must fill them before build.
	/// </summary>
	public CharacterBuilder(GameObject go,AssetBundle boundle,string name)
	{
		this.go = go;
		this.name = name;
		
		this.elements = new List<string>();
        this.materials = new List<string> ();
	}

	
	/// <summary>
	/// Indexes 0–4 match the EQUIP_AVATAR_* constants; any other index gives null.
	/// </summary>
	protected static string getPartName(int index)
	{
		switch(index)
		{
            case 0: return "body";
            case 1: return "head";
            case 2: return "leg";
            case 3: return "back";
            case 4: return "weapon";
            default: return null;

        }
    }

    /// <summary>
    /// Replaces any earlier config for the same key and drops its shared-mesh entries, so call this
    /// before ConfigPartShareMesh.
    /// </summary>
    public static void ConfigPartLevelCount(string name,int part,int count){
		PartConfig pc = new PartConfig();
		pc.levelCount = count;
		partConfigs[name+"_"+part] = pc;
	}

	/// <summary>
	/// Does nothing if ConfigPartLevelCount has not registered this name and part.
	/// </summary>
	public static void ConfigPartShareMesh(string name,int part,int level,int sharedLevel){
		PartConfig pc = partConfigs[name+"_"+part] as PartConfig;
		if(pc != null)
		{
			pc.shareMeshConfig[level] = sharedLevel;
		}
	}

    //根据序号，获得部件名
    protected string getPartModelName(int index,int level)
	{
		// Needs a config registered through ConfigPartLevelCount for this name and index.
		PartConfig pc = partConfigs[name+"_"+index] as PartConfig;
		
		// Example: with levelCount 3, level 5 clamps to 2; a share entry 2→0 then gives "body_000"
		// for index 0, and an unshared level 12 would format as "_012".
		if(level >= pc.levelCount)
		{
			level = pc.levelCount - 1;
		}
		
		if(pc.shareMeshConfig.ContainsKey(level))
		{
			level = (int)pc.shareMeshConfig[level];
		}
	
		if(level>=10){
			return getPartName(index) + "_0" + level;
		}else{
			return getPartName(index) + "_00" + level;
		}
	}

    /// <summary>
    /// Clamps like getPartModelName but ignores shareMeshConfig, so a level that borrows another
    /// level's mesh still names its own material.
    /// </summary>
    protected string getPartMaterialName(int index,int level)
	{
		PartConfig pc = partConfigs[name+"_"+index] as PartConfig;
		
		if(level >= pc.levelCount)
		{
			level = pc.levelCount - 1;
		}
		if(level>=10){
			return getPartName(index) + "_0" + level ;
		}else{
			return getPartName(index) + "_00" + level ;
		}
	}
	
	/// <summary>
	/// Fills exactly five entries, one per part index 0–4, all at the same level; any entries added
	/// by addElement are cleared.
	/// </summary>
	public void initAvatarData( int level )
	{
		elements.Clear ();
        materials.Clear();
		for (int i = 0; i <= EQUIP_AVATAR_WEAPON; ++i) {
            elements.Add(getPartModelName(i, level));
            materials.Add(getPartMaterialName(i, level));
		}
	}

	/// <summary>
	/// Needs initAvatarData first so that index falls within the lists; negative levels become 0.
	/// </summary>
	public void changeEquipIndex(int index,int newShow, bool isLOD)
	{
		if(newShow < 0)
		{
			newShow = 0;
		}

		string str = getPartModelName(index,newShow);
		elements[index] = str;
        materials[index] = getPartMaterialName(index, newShow);

    }

    /// <summary>
    /// Appends an extra part after the standard ones and returns this for chaining.
    /// </summary>
    public CharacterBuilder addElement(string element,string material)
	{
		elements.Add(element);
        materials.Add(material);
		return this;
	}
	
	/// <summary>
	/// Milliseconds since the Unix epoch, in UTC.
	/// </summary>
	public static long now()
	{
		return (long)(System.DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
	}

    /// <summary>
    /// When true, build packs the part textures into one atlas material and merges all submeshes
    /// into one.
    /// </summary>
    public bool combine = false;
	public GameObject build()
	{
		SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();
		if(smr == null)
		{
			smr = go.AddComponent<SkinnedMeshRenderer>();
		}

        //删除旧特效
        for(int i=0; i<effectObjs.Count; ++i)
        {
            GameObject.Destroy(effectObjs[i]);
        }
        effectObjs.Clear();

		List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> combineMaterials = new List<Material>();

        List<Transform> bones = new List<Transform>();
		// Bones are matched by name; if two transforms share a name, the later one in
		// GetComponentsInChildren order wins.
		Transform[] allTransform = go.GetComponentsInChildren<Transform>();
		Hashtable bonesMap = new Hashtable();
		foreach(Transform t in allTransform)
		{
			bonesMap[t.name] = t;
		}


        var build = this;
        // equipEffectsList is rebuilt on every build, while equipLevelEffects is allocated once
        // and kept, so setEquipEffect can still destroy effects it spawned earlier.
        build.equipEffectsList = new EquipEffect[build.elements.Count][];
        if (build.equipLevelEffects == null)
        {
            build.equipLevelEffects = new GameObject[build.elements.Count][];
        }

        for (int i = 0; i < build.elements.Count; ++i)
        {
            string element = build.elements[i];
            // Example: name "x" and element "body_003" look up "x_body_003_skin"; the material is
            // looked up as name, underscore, material name.
            string equipPath = build.name + "_" + element + "_skin";
            CharacterElement e = CharacterElementManager.instance.GetCharacterElement(equipPath);
            if(e==null)
            {
                // Missing parts are skipped, so combineInstances and combineMaterials stay aligned
                // with each other but not with element indexes.
                continue;
            }
            CombineInstance ci;
            ci = new CombineInstance();
            ci.mesh = e.Mesh;
            ci.subMeshIndex = 0;
            combineInstances.Add(ci);


            Material mat = CharacterElementManager.instance.GetMaterial(build.name+"_"+build.materials[i]);
            combineMaterials.Add(mat);
            // Bone names that are not in the hierarchy are skipped.
            string[] bs = e.Bones;
            if(bs!=null)
            {
                for (int j = 0; j < bs.Length; ++j)
                {
                    Transform bone = (Transform)bonesMap[bs[j]];
                    if (bone != null)
                    {
                        bones.Add(bone);
                    }
                }
            }



            EquipEffect[] equipEffects = null;
            build.equipEffectsList[i] = equipEffects;
            if(equipEffects!=null)
            {
                for(int j=0; j<equipEffects.Length; ++j)
                {
                    EquipEffect ee = equipEffects[j];
                    Transform bone = (Transform)bonesMap[ee.bone];
                    
                    if(bone != null && ee.effect != null && !ee.effect.Equals(string.Empty))
                    {
                    }
                }
            }

        }


        Material combinedMat = null;
        List<Vector2[]> uvBack = null;
        if (combine)
        {
            combinedMat = new Material(Shader.Find("Mobile/Diffuse"));
            uvBack = new List<Vector2[]>();
            List<Texture2D> texList = new List<Texture2D>();
            for (int i = 0; i < combineMaterials.Count; ++i)
            {
                texList.Add(combineMaterials[i].GetTexture(COMBINE_DIFFUSE_TEXTURE) as Texture2D);
            }
            Texture2D newTex = new Texture2D(COMBINE_TEXTURE_MAX, COMBINE_TEXTURE_MAX, TextureFormat.RGBA32, true);
            // PackTextures returns one rect per texture in texList order, in 0–1 atlas
            // coordinates, so uvs[i] matches combineInstances[i].
            Rect[] uvs = newTex.PackTextures(texList.ToArray(), 0);
            combinedMat.mainTexture = newTex;
            for (int i = 0; i < combineInstances.Count; ++i)
            {
                Vector2[] uvs1 = combineInstances[i].mesh.uv;
                Vector2[] uvs2 = new Vector2[uvs1.Length]; 
                for (int m = 0; m < uvs1.Length; ++m)
                {
                    // Example: a rect with x 0.5, y 0, width 0.5 and height 0.5 maps uv (1, 1) to
                    // (1, 0.5).
                    uvs2[m] = new Vector2(uvs1[m].x * uvs[i].width + uvs[i].x, uvs1[m].y * uvs[i].height + uvs[i].y);
                }
                // The source meshes are the cached shared ones, so their UVs are saved here and
                // put back after combining.
                uvBack.Add(combineInstances[i].mesh.uv);
                combineInstances[i].mesh.uv = uvs2;
            }
        }

        smr.sharedMesh = new Mesh();
        // mergeSubMeshes follows combine: one submesh for the atlas material, or one submesh per
        // part to match combineMaterials. Passing false for useMatrices keeps vertices as
        // authored.
        smr.sharedMesh.CombineMeshes(combineInstances.ToArray(),combine,false);
        smr.bones = bones.ToArray();
		if(combine)
		{
			smr.materials = new Material[] { combinedMat };
            for (int i = 0; i < combineInstances.Count; ++i)
            {
                combineInstances[i].mesh.uv = uvBack[i];
            }
        }
		else
		{
			smr.materials = combineMaterials.ToArray();
		}
			
		return go;



    }
    /// <summary>
    /// Destroys effects spawned earlier for this part. If effect is non-null, it then spawns one
    /// copy per EquipEffect, parented to the named bone with a zeroed local transform. Returns
    /// early when build recorded no effect list for the part.
    /// </summary>
    public void setEquipEffect(int index,GameObject effect)
    {
        CharacterBuilder build = this;

        EquipEffect[] equipEffects = build.equipEffectsList[index];
        if(equipEffects==null)
        {
            return;
        }
        if(build.equipLevelEffects[index]!=null)
        {
            GameObject[] oldEffects = build.equipLevelEffects[index];
            for(int i=0; i<oldEffects.Length; ++i)
            {
                GameObject.Destroy(oldEffects[i]);
            }
            build.equipLevelEffects[index] = null;
        }
        if(effect == null )
        {
            return;
        }


        Transform[] allTransform = go.GetComponentsInChildren<Transform>();
        Hashtable bonesMap = new Hashtable();
        foreach (Transform t in allTransform)
        {
            bonesMap[t.name] = t;
        }

        if (equipEffects.Length > 0)
        {
            GameObject[] boundEffects = new GameObject[equipEffects.Length];
            for (int j = 0; j < equipEffects.Length; ++j)
            {
                EquipEffect ee = equipEffects[j];
                Transform bone = (Transform)bonesMap[ee.bone];

                if (bone != null && effect != null)
                {
                    GameObject effectObj = GameObject.Instantiate(effect) as GameObject;
                    Transform effectTran = effectObj.transform;
                    effectTran.parent = bone;
                    effectTran.localPosition = Vector3.zero;
                    effectTran.localRotation = Quaternion.identity;
                    effectTran.localScale = Vector3.one;
                    // An entry whose bone is not found leaves a null slot in the array.
                    boundEffects[j] = effectObj;

                }
            }
            build.equipLevelEffects[index] = boundEffects;
        }

    }

    /// <summary>
    /// Both are indexed by part: build sets the effect lists, and setEquipEffect reads them and
    /// stores the objects it spawns.
    /// </summary>
    public EquipEffect[][] equipEffectsList;
    public GameObject[][] equipLevelEffects;

    /// <summary>
    /// Sets the root scale absolutely but multiplies each particle system's start speed and start
    /// size, so repeated calls compound on the particles.
    /// </summary>
    public void setScale(float scale)
    {
        if (go != null)
        {
            go.transform.localScale = Vector3.one * scale;
            ParticleSystem[] systems = go.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in systems)
            {
                ps.startSpeed *= scale;
                ps.startSize *= scale;
            }
        }
    }
    
}


/**
 * 角色的一个部件
 */
public class CharacterElement
{
	private string name;
	private SkinnedMeshRenderer smr;
    private Mesh mesh;
	private string[] bones;
    private string rootBoneName;


    /// <summary>
    /// Two constructors: this one keeps a renderer and its shared mesh as Mesh, the other keeps a mesh
    /// and leaves the renderer null.
    /// </summary>
    public CharacterElement( string name ,SkinnedMeshRenderer smr ,string[] bones , string rootBoneName ){
		this.name = name;
		this.smr = smr;
		// Reads smr.sharedMesh, so smr must not be null.
		this.mesh = smr.sharedMesh;
		this.bones = bones;
        this.rootBoneName = rootBoneName;
	}
    public CharacterElement(string name, Mesh mesh, string[] bones, string rootBoneName)
    {
        this.name = name;
        this.mesh = mesh;
        this.bones = bones;
        this.rootBoneName = rootBoneName;
    }

    public string Name {
		get{
			return name;
		}
	}
	
	public SkinnedMeshRenderer SkinMeshRender{
		get{
			return smr;
		}
	}

    public Mesh Mesh
    {
        get
        {
            return mesh;
        }
    }
    public string[] Bones{
		get{
			return bones;
		}
	}

    public string RootBoneName
    {
        get
        {
            return rootBoneName;
        }
    }
}

/**
 * 一个部件缓存对象（一个模型多个实体）
 */
public class CharacterElementCache
{
	private string name;
	/// <summary>
	/// Keyed by element name. GetElement returns null on a miss, and AddElement throws on a
	/// duplicate name, as Dictionary.Add does.
	/// </summary>
	private Dictionary<string,CharacterElement> elements;
	
	public CharacterElementCache( string name ){
		this.name = name;
		elements = new Dictionary<string,CharacterElement>();
	}
	
	public string Name {
		get{
			return name;
		}
	}
	
	public CharacterElement GetElement( string elementName ){
		CharacterElement result ;
		elements.TryGetValue(elementName , out result);
        return result;
	}
	
	public void AddElement( CharacterElement element ) {
		elements.Add( element.Name , element);
	}
}

//缓存角色的部件
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class CharacterElementManager
{
	/// <summary>
	/// Single shared instance that CharacterBuilder.build reads from.
	/// </summary>
	public static CharacterElementManager instance = new CharacterElementManager();
    public static string resourcePath = "Role/";
    /// <summary>
    /// Maps an element name to a cache that holds that element under the same name.
    /// </summary>
    private Dictionary<string,CharacterElementCache> caches ;
	private Dictionary<string,Material> materialCache;
    private GameObject cachParentTrans;



    public CharacterElementManager () {
		caches = new Dictionary<string,CharacterElementCache>();
		materialCache = new Dictionary<string,Material>();
	}

    /// <summary>
    /// Loads each element not yet cached and the material at the same index.
    /// </summary>
    public void CacheElements( string[] elements , string[] materials ){
		// materials must be at least as long as elements.
		for(int i=0;i<elements.Length;++i)
		{
			GetCharacterElement(elements[i]);
			GetMaterial(materials[i]);
		}
	}

	
	public Material GetMaterial( string materialName){
		Material mat = null;

		// A failed load is stored too, so later calls return the cached null without loading
		// again.
		if( ! materialCache.TryGetValue (materialName,out mat) ){
			mat = PoolManager.loadOject(resourcePath+materialName,typeof(Material)) as Material;
			materialCache.Add(materialName,mat);
		}

		if( ! materialCache.TryGetValue( materialName ,out mat ) )
		{
			CPrint.printError("no mat found");
			return null;
		}
		
		return mat;
	}
	
	public CharacterElement GetCharacterElement( string elementName ){
		CharacterElementCache cache;
		CharacterElement element = null;
		if (caches.TryGetValue(elementName, out cache))
		{
			element = cache.GetElement(elementName);
		}

		// Elements that fail to load are not cached, so the load is tried again on every call.
		if(element==null)
		{
			element = LoadCharacterElement(elementName);
		}
			
		return element;
	}
	
	//获取角色的某个部件
	private CharacterElement LoadCharacterElement( string elementName  )
	{
		GameObject elementPrefab = PoolManager.loadGameOject(resourcePath+elementName, null, Vector3.zero, true);

        if (elementPrefab == null)
        {
            return null;
        }

        // The prefab must carry an EquipmentMesh whose smr is set; that renderer supplies the
        // element's mesh.
        EquipmentMesh em = elementPrefab.GetComponent <EquipmentMesh>();
        if (em == null)
        {
            return null;
        }
		CharacterElement element = new CharacterElement(elementName,em.smr,em.bones,em.rootBoneName);
		CacheElement(elementName,element);

		return element;
	}

	
	private void CacheElement( string name ,  CharacterElement element ) {
		CharacterElementCache cache ;
		// Creates one cache per element name the first time it is seen.
		if(!caches.TryGetValue(name,out cache))
		{
			cache = new CharacterElementCache(name);
			caches.Add(name,cache);
		}

		cache.AddElement(element);
	}
	
	/// <summary>
	/// Forgets the references only; loaded assets are not destroyed here.
	/// </summary>
	public void Clear() {
		caches.Clear();
		materialCache.Clear();
	}
}
/// <summary>
/// Component on a part prefab that holds the renderer, mesh and bone names which
/// LoadCharacterElement reads.
/// </summary>
public class EquipmentMesh : MonoBehaviour
    {
    public SkinnedMeshRenderer smr;
    public Mesh mesh;
    public string[] bones;
    public string rootBoneName;
    }
