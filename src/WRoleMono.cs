/*
 * Builds a skinned character out of named parts on a loaded model, and adds or removes extra
 * materials on its part renderers. initRole stores every Transform under go in boneMap by name,
 * and BuildRoleMat and ChangePartMat bind each part's mesh to bones looked up there, so initRole
 * must run before them; CreatePlayer2 runs it right after loading the model. BuildEquipments
 * instead merges several meshes into one renderer on go, optionally packing their main textures
 * into one atlas. The material-effect methods work on the smrs array, so BuildRoleMat must have
 * filled it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class WRoleMono : WUnitMono
{
	private const int COMBINE_TEXTURE_MAX = 512;

	private const string COMBINE_DIFFUSE_TEXTURE = "_MainTex";

	public SkinnedMeshRenderer[] smrs;

	public GameObject weaponObj;

	/// <summary>
	/// Keys are Transform names; if two children share a name, the one visited later by initRole
	/// overwrites the earlier one.
	/// </summary>
	public Hashtable boneMap = new Hashtable();

	public void initRole()
	{
		Transform[] componentsInChildren = this.go.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			this.boneMap[componentsInChildren[i].name] = componentsInChildren[i];
		}
	}

	public void BuildRole(string[] partNames)
	{
		this.BuildRoleMat(partNames, null);
	}

	public void BuildRoleMat(string[] partNames, Material mat)
	{
		// Each call allocates a new renderer array and new child objects, one per slot, named by
		// slot index ("0", "1", ...).
		this.smrs = new SkinnedMeshRenderer[partNames.Length];
		for (int i = 0; i < partNames.Length; i++)
		{
			GameObject gameObject = new GameObject();
			Transform transform = gameObject.transform;
			gameObject.name = i.ToString();
			transform.parent = this.go.transform;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
			this.smrs[i] = gameObject.AddComponent<SkinnedMeshRenderer>();
			// An empty name leaves the slot as a bare renderer, which ChangePart can fill later.
			if (!partNames[i].Equals(string.Empty))
			{
				this.ChangePartMat(i, partNames[i], mat);
			}
		}
	}

	public GameObject CreateWeapon(string resource, string boneName)
	{
		Transform boneTrans = this.GetBoneTrans(boneName);
		if (boneTrans != null)
		{
			this.weaponObj = CTools.makeInstance(resource);
			this.weaponObj.transform.parent = boneTrans;
			this.weaponObj.transform.localPosition = Vector3.zero;
			// The weapon gets a fixed local rotation of (-90, 90, 0) degrees relative to the bone.
			// If the bone is unknown, nothing is instantiated and null is returned.
			this.weaponObj.transform.localEulerAngles = new Vector3(-90f, 90f, 0f);
			this.weaponObj.transform.localScale = Vector3.one;
			return this.weaponObj;
		}
		return null;
	}

	public void ChangePart(int partIndex, string part)
	{
		this.ChangePartMat(partIndex, part, null);
	}

	public void ChangePartMat(int partIndex, string part, Material mat)
	{
		if (!part.Equals(string.Empty))
		{
			CharacterElement characterElement = CharacterElementManager.instance.GetCharacterElement(part);
			if (characterElement == null)
			{
				return;
			}
			List<Transform> list = new List<Transform>();
			for (int i = 0; i < characterElement.Bones.Length; i++)
			{
				// The Hashtable indexer yields null for a name missing from boneMap, and such
				// bones are dropped, so the bone array can be shorter than the element's bone
				// list.
				Transform transform = (Transform)this.boneMap[characterElement.Bones[i]];
				if (transform != null)
				{
					list.Add(transform);
				}
			}
			SkinnedMeshRenderer skinnedMeshRenderer = this.smrs[partIndex];
			skinnedMeshRenderer.sharedMesh = characterElement.SkinMeshRender.sharedMesh;
			skinnedMeshRenderer.bones = list.ToArray();
			if (mat != null)
			{
				skinnedMeshRenderer.materials = new Material[]
				{
					mat
				};
			}
			else
			{
				skinnedMeshRenderer.materials = characterElement.SkinMeshRender.materials;
			}
			skinnedMeshRenderer.localBounds = characterElement.SkinMeshRender.localBounds;
			// The root bone is null when its name is not in boneMap.
			skinnedMeshRenderer.rootBone = this.GetBoneTrans(characterElement.RootBoneName);
		}
		else
		{
			// An empty part name clears the slot, leaving one null material entry.
			SkinnedMeshRenderer skinnedMeshRenderer2 = this.smrs[partIndex];
			skinnedMeshRenderer2.sharedMesh = null;
			skinnedMeshRenderer2.bones = null;
			skinnedMeshRenderer2.materials = new Material[1];
		}
	}

	/// <summary>
	/// Merges the meshes onto a renderer on go itself, using only submesh 0 of each element. Bones
	/// from all elements are appended in element order, and elements or materials that are not
	/// found are skipped.
	/// </summary>
	public void BuildEquipments(string[] skins, string[] materails, bool combine)
	{
		SkinnedMeshRenderer skinnedMeshRenderer = this.go.GetComponent<SkinnedMeshRenderer>();
		if (skinnedMeshRenderer == null)
		{
			skinnedMeshRenderer = this.go.AddComponent<SkinnedMeshRenderer>();
		}
		List<CombineInstance> list = new List<CombineInstance>();
		List<Material> list2 = new List<Material>();
		List<Transform> list3 = new List<Transform>();
		for (int i = 0; i < skins.Length; i++)
		{
			CharacterElement characterElement = CharacterElementManager.instance.GetCharacterElement(skins[i]);
			if (characterElement != null)
			{
				CombineInstance combineInstance = new CombineInstance();
				combineInstance.mesh = characterElement.Mesh;
				combineInstance.subMeshIndex = 0;
				list.Add(combineInstance);
				if (characterElement.Bones != null)
				{
					for (int j = 0; j < characterElement.Bones.Length; j++)
					{
						Transform transform = (Transform)this.boneMap[characterElement.Bones[j]];
						if (transform != null)
						{
							list3.Add(transform);
						}
					}
				}
			}
		}
		for (int k = 0; k < materails.Length; k++)
		{
			Material material = CharacterElementManager.instance.GetMaterial(materails[k]);
			if (material != null)
			{
				list2.Add(material);
			}
		}
		Material material2 = null;
		List<Vector2[]> list4 = null;
		if (combine)
		{
			material2 = new Material(Shader.Find("Mobile/Diffuse"));
			list4 = new List<Vector2[]>();
			List<Texture2D> list5 = new List<Texture2D>();
			for (int l = 0; l < list2.Count; l++)
			{
				list5.Add(list2[l].GetTexture("_MainTex") as Texture2D);
			}
			// PackTextures starts from a 512x512 texture with zero padding and returns one
			// normalized rect per input texture, in input order.
			Texture2D texture2D = new Texture2D(512, 512, TextureFormat.RGBA32, true);
			Rect[] array = texture2D.PackTextures(list5.ToArray(), 0);
			material2.mainTexture = texture2D;
			// Rect m is applied to mesh m, so the k-th material must belong to the k-th mesh
			// found.
			for (int m = 0; m < list.Count; m++)
			{
				Vector2[] uv = list[m].mesh.uv;
				Vector2[] array2 = new Vector2[uv.Length];
				for (int n = 0; n < uv.Length; n++)
				{
					// Maps each UV into its atlas rect; for example, rect (x 0.5, y 0, w 0.5, h
					// 0.5) turns UV (0.2, 0.4) into (0.6, 0.2).
					array2[n] = new Vector2(uv[n].x * array[m].width + array[m].x, uv[n].y * array[m].height + array[m].y);
				}
				// The original UVs are saved before the source mesh is overwritten, so the loop at
				// the end can put them back once CombineMeshes has built the merged mesh.
				list4.Add(list[m].mesh.uv);
				list[m].mesh.uv = array2;
			}
		}
		skinnedMeshRenderer.sharedMesh = new Mesh();
		// useMatrices is false, so vertices are taken as-is. Without combine, each mesh stays its
		// own submesh and is matched by order to the materials assigned below.
		skinnedMeshRenderer.sharedMesh.CombineMeshes(list.ToArray(), combine, false);
		skinnedMeshRenderer.bones = list3.ToArray();
		if (combine)
		{
			skinnedMeshRenderer.material = material2;
			for (int num = 0; num < list.Count; num++)
			{
				list[num].mesh.uv = list4[num];
			}
		}
		else
		{
			skinnedMeshRenderer.materials = list2.ToArray();
		}
	}

	/// <summary>
	/// Rebuilds each renderer's list from m_orginMaterials[i] plus effMat, so a new effect replaces
	/// the previous one instead of stacking; a null effMat restores the originals. m_orginMaterials
	/// is indexed in parallel with smrs, and renderers whose material is null are left alone.
	/// </summary>
	public override void SetMaterialEffect(Material effMat)
	{
		SkinnedMeshRenderer skinnedMeshRenderer = null;
		for (int i = 0; i < this.smrs.Length; i++)
		{
			skinnedMeshRenderer = this.smrs[i];
			if (skinnedMeshRenderer.material != null)
			{
				if (effMat == null)
				{
					skinnedMeshRenderer.materials = this.m_orginMaterials[i];
				}
				else
				{
					Material[] array = new Material[this.m_orginMaterials[i].Length + 1];
					Array.Copy(this.m_orginMaterials[i], array, this.m_orginMaterials[i].Length);
					array[array.Length - 1] = effMat;
					skinnedMeshRenderer.materials = array;
				}
			}
		}
	}

	/// <summary>
	/// Appends effMat to each renderer's current materials, so repeated calls stack. The result has
	/// m_renders.Length entries, filled from the start only for renderers that had materials; the
	/// rest stay null. Each entry is read back from the renderer at the new last slot.
	/// </summary>
	public override Material[] AddMaterialEffect(Material effMat)
	{
		SkinnedMeshRenderer skinnedMeshRenderer = null;
		Material[] array = new Material[this.m_renders.Length];
		int num = 0;
		int num2 = 1;
		for (int i = 0; i < this.smrs.Length; i++)
		{
			skinnedMeshRenderer = this.smrs[i];
			if (skinnedMeshRenderer.materials != null && skinnedMeshRenderer.materials.Length > 0)
			{
				Material[] array2 = new Material[skinnedMeshRenderer.materials.Length + 1];
				Array.Copy(skinnedMeshRenderer.materials, array2, skinnedMeshRenderer.materials.Length);
				num2 = array2.Length - 1;
				array2[num2] = effMat;
				skinnedMeshRenderer.materials = array2;
				num++;
				array[num - 1] = skinnedMeshRenderer.materials[num2];
			}
		}
		return array;
	}

	/// <summary>
	/// Pairs effMats[i] with smrs[i] and removes only the first matching material per renderer.
	/// This lines up with AddMaterialEffect's result only when no renderer was skipped there.
	/// </summary>
	public override void RemoveMaterialEffect(Material[] effMats)
	{
		if (this.m_renders == null)
		{
			return;
		}
		if (effMats == null)
		{
			return;
		}
		for (int i = 0; i < this.smrs.Length; i++)
		{
			Material[] materials = this.smrs[i].materials;
			for (int j = 0; j < materials.Length; j++)
			{
				if (materials[j] == effMats[i])
				{
					// Removes slot j; for example, length 3 with j=1 copies element 0, then moves
					// element 2 into index 1, giving length 2.
					Material[] materials2 = new Material[materials.Length - 1];
					if (j > 0)
					{
						Array.Copy(materials, materials2, j);
					}
					if (materials.Length - j - 1 > 0)
					{
						Array.Copy(materials, j + 1, materials2, j, materials.Length - j - 1);
					}
					this.smrs[i].materials = materials2;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Works like SetMaterialEffect but appends every material in effMats after the originals.
	/// </summary>
	public override void SetMaterialEffects(Material[] effMats)
	{
		SkinnedMeshRenderer skinnedMeshRenderer = null;
		for (int i = 0; i < this.smrs.Length; i++)
		{
			skinnedMeshRenderer = this.smrs[i];
			if (skinnedMeshRenderer.material != null)
			{
				if (effMats == null)
				{
					skinnedMeshRenderer.materials = this.m_orginMaterials[i];
				}
				else
				{
					Material[] array = new Material[this.m_orginMaterials[i].Length + effMats.Length];
					Array.Copy(this.m_orginMaterials[i], array, this.m_orginMaterials[i].Length);
					Array.Copy(effMats, 0, array, this.m_orginMaterials[i].Length, effMats.Length);
					skinnedMeshRenderer.materials = array;
				}
			}
		}
	}

	public override Transform GetBoneTrans(string boneName)
	{
		if (this.boneMap.ContainsKey(boneName))
		{
			return (Transform)this.boneMap[boneName];
		}
		return null;
	}

	/// <summary>
	/// If the bone name is unknown, obj keeps its current parent and transform.
	/// </summary>
	public override void SetBoneChild(GameObject obj, string boneName)
	{
		Transform transform = obj.transform;
		if (this.boneMap.ContainsKey(boneName))
		{
			Transform transform2 = (Transform)this.boneMap[boneName];
			transform.parent = transform2;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Clamps the point to a sphere of radius range around the world origin; for example, (3,0,4)
	/// with range 2 becomes (1.2,0,1.6). A clamped point within 0.1 of this object's position is
	/// swapped for that position, but a point already inside range is returned unchecked.
	/// </summary>
	public Vector3 GetValidTargetPos(float x, float y, float z, float range)
	{
		Vector3 vector = new Vector3(x, y, z);
		float num = Vector3.Distance(vector, Vector3.zero);
		if (num <= range)
		{
			return vector;
		}
		vector = (vector - Vector3.zero).normalized * range;
		if (Vector3.Distance(vector, base.transform.position) > 0.1)
		{
			return vector;
		}
		return base.transform.position;
	}

	/// <summary>
	/// Creates a "player" holder under parent, loads the model beneath it, scales only the model,
	/// then indexes its bones. BuildRole must still be called to add parts.
	/// </summary>
	public static WRoleMono CreatePlayer2(string resource, Transform parent, Vector3 pos, float scale)
	{
		GameObject gameObject = new GameObject("player");
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = pos;
		gameObject.transform.localScale = Vector3.one;
		WRoleMono wroleMono = gameObject.GetComponent<WRoleMono>();
		if (wroleMono == null)
		{
			wroleMono = gameObject.AddComponent<WRoleMono>();
		}
		wroleMono.go = PoolManager.loadGameOject(resource, gameObject.transform, Vector3.zero);
		wroleMono.go.transform.localScale = Vector3.one * scale;
		wroleMono.initRole();
		return wroleMono;
	}

	/// <summary>
	/// Makes an unskinned weapon from the element's mesh, with vertices shifted by centerOff. Only
	/// vertices, UVs and triangles are copied, normals are recalculated and materials are shared;
	/// it returns null if the element is not found.
	/// </summary>
	public static GameObject CreateRoleWeapone(string weaponeName, Vector3 centerOff)
	{
		CharacterElement characterElement = CharacterElementManager.instance.GetCharacterElement(weaponeName);
		if (characterElement == null)
		{
			return null;
		}
		GameObject gameObject = new GameObject();
		gameObject.name = weaponeName;
		MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();
		meshRenderer.sharedMaterials = characterElement.SkinMeshRender.sharedMaterials;
		Mesh mesh = new Mesh();
		Vector3[] vertices = characterElement.SkinMeshRender.sharedMesh.vertices;
		for (int i = 0; i < vertices.Length; i++)
		{
			vertices[i] += centerOff;
		}
		mesh.vertices = vertices;
		mesh.uv = characterElement.SkinMeshRender.sharedMesh.uv;
		mesh.triangles = characterElement.SkinMeshRender.sharedMesh.triangles;
		mesh.name = "weapon_001";
		mesh.RecalculateNormals();
		MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
		meshFilter.mesh = mesh;
		return gameObject;
	}
}
