/*
 * Shows one prefab at a time from Resources under the "role" object and lets UI buttons step
 * through roles and their actions. dealFish sorts the new instance into aniType: 1 for Animator, 2
 * for Animation, 3 for per-frame vertex data played by an added FishCtrl, and 0 otherwise. init
 * hooks every UIButton under uiGO to OnClick and caches the named buttons and labels. Awake runs
 * changeFish before init, so _RoleList and _roleSel must already hold a valid selection. animIndex
 * (Animator clips) and fishCtrl.actIndex (vertex actions) hold the current action, which the label
 * code reads back.
 */
using UnityEngine;
using System.Collections.Generic;


public class CVRoot : MonoBehaviour {
	
	public GameObject _Ground;

	public float	_WalkSpeed = 0.7f;
	public float	_RunSpeed = 1.5f;

	/// <summary>
	/// The live instance, replaced by changeFish.
	/// </summary>
	[HideInInspector]
	public GameObject _Role;
	
	[HideInInspector]
	public List<string> _RoleList;
	
	[HideInInspector]
	public List<string> _ItemList;
	
	[HideInInspector]
	public string[] _APList = { "P_head", "P_face", "P_chest", "P_hand", "P_lefthand", "P_righthand", 
				                "P_shoulder", "P_leftshoulder", "P_rightshoulder", "P_back", "P_foot", 
				                "P_leftfoot", "P_rightfoot", "P_other", "P_Attack"};

	[HideInInspector]
	public int		_roleSel = -1;
	[HideInInspector]
	public string	_RolePath = "";

	[HideInInspector]
	public int		_APSel = -1;
	[HideInInspector]
	public string	_APoint = "";

	private float	_distance;
	
	private int 	_playSpeed = 2;

	private List<string>	_Anims = new List<string>();
	private int				_Anim;
	
	private float speed = 1;
	
	private float		_speed;
	
	
	
	private UnityEngine.AnimationClip[]  clips;
	
	private GameObject btnReplay,btnReplayGO;

    private Animator animator;
	
	public GameObject uiGO;
	public FishCtrl fishCtrl;
	private GameObject btnPreAct;
	private GameObject btnNextAct;
	private UILabel actNameLabel;
	private GameObject btnReplayAct;
	
	private GameObject btnNextFish;
	private GameObject btnPreFish;
	private UILabel fishNameLabel;
	
	//1 skinMesh		3fish
	private int aniType = 0;
	/// <summary>
	/// Becomes true only at the end of init when uiGO is set, and is cleared on quit.
	/// </summary>
	private bool haveInit = false;
	
	private GameObject roleRoot;
	
	/// <summary>
	/// Index into the Animator's clips, wrapped by the clip count wherever it is read.
	/// </summary>
	private int animIndex = 0;
	private int animTotal = 0;
	
	void Awake()
	{
		Debug.Log("CVRoot Awake");
		Application.targetFrameRate = 30;
		
		RenderSettings.ambientLight = Color.white;
		Resources.UnloadUnusedAssets();
		
		// The role must exist before init, because init's PlayAct and label updates read _Role and
		// aniType.
		changeFish(_roleSel);
		
		init();
	}
	
	public bool HaveInit()
	{
		return haveInit;
	}
	
	void OnDestroy()
	{
		Debug.Log("OnDestroy");
	}
	
	void OnApplicationQuit()
	{
		Debug.Log("OnApplicationQuit");
		Debug.Log("清除roleRoot");
		CTools.clearChildList(roleRoot);
		this.haveInit = false;
	}
	
	public void init()
	{
		Debug.Log("CVRoot init");
		if(uiGO != null)
		{
			UIButton[] btns = uiGO.GetComponentsInChildren<UIButton>(true);
			for(int i=0; btns!=null&&i<btns.Length ; i++)
			{
				// Assigning onClick replaces any handler already on the button, so every button
				// routes only to OnClick.
				UIEventListener.Get(btns[i].gameObject).onClick = OnClick;
			}
			
			btnPreAct = CTools.findObjInChildAll(uiGO, "btnPreAct");
			btnNextAct = CTools.findObjInChildAll(uiGO, "btnNextAct");
			actNameLabel = CTools.findObjInChildAll(uiGO, "label_act").GetComponent<UILabel>();
			btnReplayAct = CTools.findObjInChildAll(uiGO, "btnReplayAct");
			updateActName();
			
			btnPreFish = CTools.findObjInChildAll(uiGO, "btnPreFish");
			btnNextFish = CTools.findObjInChildAll(uiGO, "btnNextFish");
			fishNameLabel = CTools.findObjInChildAll(uiGO, "label_fish").GetComponent<UILabel>();
			updateFishName();

			this.animIndex = 0;
			PlayAct();

			// Cached so OnApplicationQuit can clear its children.
			roleRoot = GameObject.Find("role");

			this.haveInit = true;
		}
	}

	private void updateActName()
	{
		if(_Role != null)
		{
			if(aniType == 1)
			{
				Animator animator = _Role.GetComponentInChildren<Animator>();
				if(animator != null)
				{
					if(animator.runtimeAnimatorController.animationClips.Length>0)
					{
						// The wrapped index is written back; animIndex 5 with 3 clips becomes 2
						// and the label shows "(3/3)".
						animIndex = animIndex % animator.runtimeAnimatorController.animationClips.Length;
						AnimationClip ac = animator.runtimeAnimatorController.animationClips[animIndex];
						actNameLabel.text = "当前动作(SkinMesh)：" + ac.name + " (" + (animIndex+1) + "/" + animator.runtimeAnimatorController.animationClips.Length + ")";
					}else{
						actNameLabel.text = "当前动作(SkinMesh)：无";
					}
				}
			}
			else if(aniType == 2)
			{
				Animation ani = _Role.GetComponentInChildren<Animation>();
				if(ani != null)
				{
				}
			}
			else if(aniType == 3)
			{
				// Reads the FishCtrl that dealFish added to this same role.
				actNameLabel.text = "当前动作(Mesh)：" + fishCtrl.fishAnimData.animNames[fishCtrl.actIndex] + " (" + (fishCtrl.actIndex+1) + "/" + fishCtrl.fishAnimData.animNames.Count + ")";
			}
		}
	}
	private void updateFishName()
	{
		// Shows a one-based position: _roleSel 0 of 4 roles reads "(1/4)".
		fishNameLabel.text = "当前角色：" + _RoleList[_roleSel] + " (" + (_roleSel+1) + "/" + _RoleList.Count + ")";
	}
	
	private void updateAniType()
	{
		if(aniType == 1)
		{
		}
		else if(aniType == 2)
		{
		}
	}
	
	public void changeFish(int index)
	{
		Debug.Log("切换到第"+(index+1)+"个角色");
		GameObject rootGO = GameObject.Find("role");
		// DestroyImmediate removes the old role now rather than at frame end, before the new one
		// joins the same parent.
		DestroyImmediate(_Role);
		
		GameObject model = getFishPrefeb(index);
		_Role = GameObject.Instantiate(model) as GameObject;
		// Instantiate appends "(Clone)" to the name; restoring the prefab name lets dealFish find
		// the child nodes that share it.
		_Role.name = model.name;
		_Role.transform.parent = rootGO.transform;
		_Role.transform.position = Vector3.zero;
		// Turns the role 145 degrees about the vertical axis.
		_Role.transform.rotation = Quaternion.AngleAxis(145,Vector3.up);
		_RolePath = _RoleList[_roleSel];
		dealFish(_Role);
	}
	
	public GameObject getFishPrefeb(int index)
	{
		// Returns null for a null list or an out-of-range index; the asset path itself is built
		// from _RoleList[_roleSel].
		if(_RoleList!=null && index>=0 && index<_RoleList.Count)
		{
			string assetName = @"prefab/"+_RoleList[_roleSel];
			// Gives null when no GameObject asset exists at prefab/<name>.
			GameObject model = Resources.Load(assetName) as GameObject;
			return model;
		}
		else
		{
			return null;
		}
	}
	
	public void dealFish(GameObject model)
	{
		// Reset first so a role lacking the expected nodes keeps type 0.
		aniType = 0;
		string name = model.name;
		// Expects Role/Name/Name: a child and a grandchild both named like the role, the
		// grandchild holding the mesh.
		Transform subModel = model.transform.FindChild(model.name);
		if(subModel == null)
		{
			Debug.LogWarning("鱼"+name+"下面没有"+name+"结点");
			return;
		}
		
		Transform skinMesh = subModel.FindChild(model.name);
		if(skinMesh == null)
		{
			Debug.LogWarning("鱼"+name+"下面没有"+name+"二级结点");
			return;
		}
		
		bool haveNoAni = false;	//没有动画组件
		bool haveNoSkin = false;	//没有蒙皮
		if(subModel.gameObject.GetComponent<Animation>() == null && subModel.gameObject.GetComponent<Animator>() == null)
		{
			haveNoAni = true;
		}
		else{ 
			// Animator is checked first, so a child with both components counts as type 1.
			if (subModel.gameObject.GetComponent<Animator>() != null) {
				aniType = 1;
			}
			else if (subModel.gameObject.GetComponent<Animation>() != null) {
				aniType = 2;
			}
		}
		
		if(skinMesh.gameObject.GetComponent<SkinnedMeshRenderer>() == null)
		{
			haveNoSkin = true;
		}
		
		//如果是mesh顶点动画
		if(haveNoAni && haveNoSkin)
		{
			// Loaded from AnimData/<name>_anim.
			AnimData anim = Resources.Load("AnimData/" + name + "_anim") as AnimData;
			Debug.Log("载入鱼"+name+"的网格数据fishAnimData ="+anim);
			if(anim != null)
			{
				aniType = 3;
				fishCtrl = model.AddComponent<FishCtrl>();
				fishCtrl.fishAnimData = anim;
				// When the vertex lists are empty, Decompression is called and the count is
				// checked again before use.
				if(anim.verties.Count == 0)
				{
					anim.Decompression();
				}
				Debug.Log("verties.Count="+anim.verties.Count);
				if(anim.verties.Count > 0)
				{
					// animNames and verties share the action index, so verties[j].Count is the
					// frame count of action j.
					for(int j=0; j<anim.animNames.Count; j++)
					{
						Debug.Log("动作名 ="+anim.animNames[j]);
						Debug.Log("帧数 ="+anim.verties[j].Count);
					}
					Debug.Log("uv.Length="+anim.uv.Length);
					Debug.Log("triangles.Length="+anim.triangles.Length);
					
					Mesh mesh = new Mesh();
					// verties is indexed [action][frame]; this shows the first frame of the first
					// action until FishCtrl.Start assigns its own mesh.
					mesh.vertices = anim.verties[0][0];
					mesh.uv = anim.uv;
					mesh.triangles = anim.triangles;
					mesh.name = name;
					// Normals are computed from the vertex positions because none are supplied.
					mesh.RecalculateNormals();
					MeshFilter meshFilter = skinMesh.GetComponent<MeshFilter>();
					meshFilter.mesh = mesh;
				}
				else{
					Debug.Log("鱼"+name+"的顶点数据不存在");
				}
			}else{
				Debug.LogError("鱼"+name+"的动作数据不存在");
			}
		}
	}
	
	private void updateSpeed()
	{
	}
	
	//播放动作
	private void PlayAct()
	{
		if(aniType == 1)
		{
			Animator animator = _Role.GetComponentInChildren<Animator>();
			if(animator != null)
			{
				if(animator.runtimeAnimatorController.animationClips.Length>0)
				{
					// Wraps like updateActName but leaves animIndex unchanged.
					AnimationClip ac = animator.runtimeAnimatorController.animationClips[animIndex % animator.runtimeAnimatorController.animationClips.Length];
					
					string actName = ac.name;
					// Play takes a state name, so the clips idle and attack1 map to states stand
					// and attack, and the controller must have states with the resulting names.
					// isMove is true only for run.
					if(actName.Equals("idle")){
						actName = "stand";
					}else if(actName.Equals("attack1")){
						actName = "attack";
					}
					if(actName.Equals("run")){
						animator.SetBool("isMove", true);
					}
					else {
						animator.SetBool("isMove", false);
					}
					// Starts layer 0 from normalized time 0, so replaying restarts the action.
					animator.Play(actName, 0, 0);		//播放动作
				}
			}
		}
		else if(aniType == 2)
		{
		}
		// Refreshed last so the label reflects the wrapped index.
		updateActName();
	}
	
	private void OnClick(GameObject go)
	{
		if(go == btnPreAct)
		{
			if(_Role != null)
			{
				if(aniType == 1)
				{
					Animator animator = _Role.GetComponentInChildren<Animator>();
					// Previous stops at the first action and does not wrap.
					if(animIndex > 0)
					{
						animIndex --;
						PlayAct();
					}
				}
				else if(aniType == 2)
				{
					Animation ani = _Role.GetComponentInChildren<Animation>();
					if(animIndex > 0)
					{
						animIndex --;
						PlayAct();
					}
				}
				else{
					if(fishCtrl != null)
					{
						if(fishCtrl.actIndex > 0)
						{
							fishCtrl.actIndex --;
							// Resetting frame starts the new action at its first vertex frame.
							fishCtrl.frame = 0;
							updateActName();
						}
					}
				}
			}
		}
		else if(go == btnNextAct)
		{
			if(_Role != null)
			{
				if(aniType == 1)
				{
					Animator animator = _Role.GetComponentInChildren<Animator>();
					// Next stops at the last clip, index Length-1.
					if(animIndex < animator.runtimeAnimatorController.animationClips.Length-1)
					{
						animIndex ++;
						PlayAct();
					}
				}
				else if(aniType == 2)
				{
					Animation ani = _Role.GetComponentInChildren<Animation>();
				}else{
					if(fishCtrl != null)
					{
						// For vertex animation the last action is verties.Count-1.
						if(fishCtrl.actIndex < fishCtrl.fishAnimData.verties.Count-1)
						{
							fishCtrl.actIndex ++;
							fishCtrl.frame = 0;
							updateActName();
						}
					}
				}
			}
		}
		else if(go == btnReplayAct)
		{
			if(_Role != null)
			{
				if(aniType == 1)
				{
					Animator animator = _Role.GetComponentInChildren<Animator>();
					// Replay calls PlayAct, which restarts the current clip from time 0.
					if(animIndex < animator.runtimeAnimatorController.animationClips.Length)
					{
						PlayAct();
					}
				}
				else if(aniType == 2)
				{
					Animation ani = _Role.GetComponentInChildren<Animation>();
				}
			}
		}
		else if(go == btnPreFish)
		{
			if(_roleSel > 0)
			{
				_roleSel --;
				if(fishCtrl != null)
				{
					fishCtrl.actIndex = 0;
					fishCtrl.frame = 0;
				}
				changeFish(_roleSel);
				// Reset before PlayAct so the new role starts at its first clip.
				this.animIndex = 0;
				PlayAct();
				updateFishName();
				updateActName();
			}
		}
		else if(go == btnNextFish)
		{
			// Next stops at the last role and does not wrap.
			if(_roleSel < _RoleList.Count-1)
			{
				_roleSel ++;
				if(fishCtrl != null)
				{
					fishCtrl.actIndex = 0;
					fishCtrl.frame = 0;
				}
				changeFish(_roleSel);
				this.animIndex = 0;
				PlayAct();
				updateFishName();
				updateActName();
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		_playSpeed = 2;
		RefreshRole();
	}
	
	void Play(string ani, float time)
	{
	}
	
	void CrossFade(string ani, float fadeLength)
	{
	}
	
	public void RefreshRole()
	{
	}


	//计算并设置motion速率
	void check4move()
	{
		if (!_Role)
		{
			return;
		}
		
		_speed = 0;
		if (_Anims.Count <= 0)
		{
			return;
		}
		
		// Matching is a case-insensitive substring test, and Walk is tested first, so "RunFast"
		// gets _RunSpeed but "WalkRun" gets _WalkSpeed.
		if (_Anims[_Anim].IndexOf("Walk", System.StringComparison.OrdinalIgnoreCase) >= 0)
		{
			_speed = _WalkSpeed;
		}
		else if (_Anims[_Anim].IndexOf("Run", System.StringComparison.OrdinalIgnoreCase) >= 0)
		{
			_speed = _RunSpeed;
		}
	}

	void Update () {
		
	}

}
