/*
 * Plays vertex animation by overwriting a mesh's vertices from fishAnimData. Start checks for the
 * Name/Name hierarchy, vertex data, no Animation, no SkinnedMeshRenderer and a MeshRenderer, then
 * builds a mesh from frame 0 of the current action. Update then steps through frames. CVRoot
 * changes actIndex and frame from outside.
 */
using UnityEngine;

public class FishCtrl : MonoBehaviour {
	public static int framesPerSecond = 30;
	private int step = 1;
	public AnimData fishAnimData;
	private Mesh mesh;
	public int actIndex = 0;
	public int frame = 0;
	
	private bool startPlay = false;
	private MeshFilter meshFilter;
	private int frameCount = 0;
	private bool noAni = false;
	private bool noSkin = false;
	// Use this for initialization
	void Awake () {
		Debug.LogWarning("FishCtrl Awake");
		
	}
	
	// Use this for initialization
	void Start () {
		Debug.LogWarning("FishCtrl Start");
		// Integer division: 60 / 30 gives 2, so each vertex frame stays for two Update calls.
		step = 60 / framesPerSecond;
		Transform mesh0 = this.gameObject.transform.FindChild(this.gameObject.name);
		if(mesh0 == null)
		{
			Debug.LogWarning("鱼"+this.gameObject.name+"下面没有"+this.gameObject.name+"结点");
			return;
		}
		
		Transform mesh1 = mesh0.FindChild(this.gameObject.name);
		if(mesh1 == null)
		{
			Debug.LogWarning("鱼"+this.gameObject.name+"下面没有"+this.gameObject.name+"二级结点");
			return;
		}
		
		if(fishAnimData.verties.Count == 0)
		{
			fishAnimData.Decompression();
		}
		if(fishAnimData.verties.Count == 0)
		{
			Debug.LogWarning("鱼"+this.name+"的网格顶点数据不存在");
			return;
		}
		if(mesh0.gameObject.GetComponent<Animation>() == null)
		{
			noAni = true;
		}
		if(mesh1.gameObject.GetComponent<SkinnedMeshRenderer>() == null)
		{
			noSkin = true;
		}
		if(noAni && noSkin)
		{
			meshFilter = mesh1.GetComponent<MeshFilter>();
			MeshRenderer renderer = mesh1.GetComponent<MeshRenderer>();
			if(renderer != null)
			{
				// A missing MeshFilter is added so the new mesh has somewhere to go.
				if(meshFilter == null)
				{
					meshFilter = mesh1.gameObject.AddComponent<MeshFilter>();
				}
				
				mesh = new Mesh();
				mesh.name = this.gameObject.name;
				mesh.vertices = fishAnimData.verties[actIndex][0];
				mesh.uv = fishAnimData.uv;
				mesh.triangles = fishAnimData.triangles;
				mesh.RecalculateNormals();
				meshFilter.mesh = mesh;
				// Set only here, so Update does nothing if any earlier check failed.
				startPlay = true;
				Debug.LogWarning("开始动作");
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(startPlay && noAni && noSkin)
		{
			// The wrap comes before the read, so it also keeps the read in range after another
			// script changes actIndex to an action with fewer frames.
			if(frame >= fishAnimData.verties[actIndex].Count)
			{
				frame = 0;
			}
			mesh.vertices = fishAnimData.verties[actIndex][frame];
			// With step 2, frame reads 0,0,1,1,2,2 across successive updates.
			frameCount ++;
			if(frameCount%step == 0)
			{
				frame ++;
			}
		}
	}
}
