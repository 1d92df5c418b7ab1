/*
 * Pools Unity GameObjects by name in two static maps shared by all methods. poolPrefab keeps one
 * instance per name and returns that same object on every load. poolPrefabList keeps lists of
 * spare instances that loads take from and DestroyAddPool refills up to a cap, destroying the
 * extras. Keys are the last segment of a Resources path or an object name without "(Clone)".
 * Loaders look in poolPrefab first, then the list, then fall back to Resources.Load and
 * Instantiate. A lazily created, persistent PoolManager instance hosts the coroutines for delayed
 * returns to the pool, delayed Lua calls and async scene loads, whose completion callback Update
 * polls for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;

//游戏对象 UI
/*
     *优点：实例化一个对象是一件非常耗时的操作，对象池通过缓存对象可以避免内存过多分配的现象，
               与对象池相对应还有一个类对象池，后面的内容中会提到类对象池的实现。
     * 适用场景：经常要使用到一个对象，而对象初始化时间比较长时。
     * 缺点：复杂情况下若操作不当会带来内存隐患
*/

[LuaCallCSharp (GenFlag.No)]
public class PoolManager : MonoBehaviour
{
	//-------------------Main-----------------
	private const string TAG = "PoolManager ";
	/// <summary>
	/// The host for coroutines and the parent of pooled objects; it is created by Instance() and
	/// never replaced while it exists.
	/// </summary>
	private static PoolManager instance = null;
	
	//定义一个字典，用来存储资源放入到内存
	private static Dictionary<string, List<GameObject>> poolPrefabList = new Dictionary<string, List<GameObject>>();
	/// <summary>
	/// One shared instance per name: it is handed out itself, not cloned, so every loader of that
	/// name gets the same object moved to the new parent and position.
	/// </summary>
	private static Dictionary<string, GameObject> poolPrefab = new Dictionary<string, GameObject>();
	static Dictionary<string, string> prefabPoolsInLoading = new Dictionary<string, string>();
	
	/// <summary>
	/// 获取单例
	/// </summary>
	/// <returns>The instance.</returns>
	public static PoolManager Instance()
	{		
		//单例延迟创建(守护进程 不随scene销毁）
		if (instance == null) 
		{			
			GameObject go = new GameObject("PoolManager");//创建游戏对象		   			
			// Pooled objects parented here at local zero sit near world (0,100,0).
			go.transform.position = new Vector3 (0, 100, 0);//定位		
			DontDestroyOnLoad (go);
			instance = go.AddComponent<PoolManager> ();
		}		
		return instance;		
	}
	

	/// <summary>
	/// 实例化方法，类似Unity中的Instantiate方法
	/// 游戏对象拿到池中的对象，还会放回到池中
	/// </summary>
	/// <param name="clone"></param>
	/// <param name="parent"></param>
	/// <param name="position"></param>
	/// <returns></returns>
	public static GameObject Instantiate(GameObject clone, Transform parent, Vector3 position)
	{
		// Takes the first spare from the list, even the last one, and ignores poolPrefab; the key
		// drops "(Clone)", so "Blood(Clone)" and "Blood" share a pool.
		GameObject go = null;
		//在缓存中查找要获取的对象名字 "_小怪_血条"
		string name = clone.name.Replace ("(Clone)", string.Empty);
		if (poolPrefabList.ContainsKey(name))
		{
			List<GameObject> gos = poolPrefabList[name];
			if(gos.Count > 0)
			{
				//缓存中存在，直接取出使用				
				go = gos[0];   //故意让 对象放在列表首位
				gos.RemoveAt(0);   //用了一个再从缓存对象池移除一个				
				poolPrefabList[name] = gos;  //移除后要重新赋值给原来的名字				
			}
		}		
		if (go == null)
		{			
			//缓存中没有存在，进行实例化
			go = GameObject.Instantiate(clone) as GameObject;
			// The copy is renamed to the clean key so it pools under the same name when it is
			// returned.
			go.name = go.name.Replace ("(Clone)", string.Empty);
		}		
		// Pooled or new, the object is activated and its local rotation and scale are reset under
		// the given parent.
		go.SetActive (true);  //还原          
		go.transform.parent = parent;                  
		go.transform.localPosition = position;                  
		go.transform.localRotation = Quaternion.identity;                  
		go.transform.localScale = Vector3.one;  					
		return go;
	}

	/// <summary>
	/// 缓存游戏对象到池
	/// </summary>
	public static void CacheGameOject(GameObject poolObj)
	{
		// Uses the name unchanged, with no "(Clone)" stripping and no count cap, and leaves the
		// object's active state and parent as they are.
		if(poolObj == null)
		{
			return;
		}
		
		if (poolPrefabList.ContainsKey(poolObj.name))
		{
			List<GameObject> gos = poolPrefabList[poolObj.name];
			gos.Add(poolObj);                           
		}
		else
		{
			List<GameObject> go = new List<GameObject>();
			go.Add(poolObj);           
			poolPrefabList.Add(poolObj.name, go);
		}
	}
	
	/// <summary>
	/// 缓存指定的单个资源
	///     典型Sting="Assets/Resources/_Common/CommonPaoPao.prefab" res="_Common/CommonPaoPao.prefab"
	/// </summary>
	public static GameObject CacheSingleOject(string resource)
	{
		// The key is the text after the last slash: for "_Common/CommonPaoPao.prefab", lineIndex
		// is 7 and Substring(8, 19) gives "CommonPaoPao.prefab". A slash at index 0 leaves the
		// whole string as the key.
		string poolName = resource; 
		int lineIndex = resource.LastIndexOf("/");   
		if(lineIndex > 0){ 
			poolName = resource.Substring(lineIndex+1,resource.Length-1-lineIndex);
		}
		
		// A repeat call returns the stored instance without loading again.
		if (poolPrefab.ContainsKey(poolName))
		{			
			return poolPrefab[poolName];                                            
		}
		else
		{			
			// Returns null, storing nothing, when Resources.Load finds no GameObject.
			GameObject prefab = Resources.Load(resource) as GameObject;
			if(prefab == null)
			{
				return null;
			}
			GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
			go.name = go.name.Replace ("(Clone)", string.Empty);	
			poolPrefab.Add(poolName, go);
			return go;			
		}
	}
	
	/// <summary>
	/// 返回指定的已经缓存好的类特效模型
	/// int=xxxxx poolName = xxxxx 单模名
	/// </summary>
	public static GameObject GetSingleOject(string poolName)
	{
		// Only looks up poolPrefab and never loads.
		if (poolPrefab.ContainsKey(poolName))
		{
			return poolPrefab[poolName];   
		}else{
			return null;
		}
	}

	/// <summary>
	/// 播放特效对象
	/// </summary>
	/// <returns>The effect object.</returns>
	/// <param name="parent">Parent.</param>
	/// <param name="resource">Resource.</param>
	/// <param name="position">Position.</param>
	public static GameObject PlayEffectObject(string resource, Transform parent, Vector3 position){
		// Same as loadGameOject with caching off; the empty if does nothing.
		GameObject obj = loadGameOject (resource, parent, position);
		if (obj != null) {
		}
		return obj;
	}
	
	/// <summary>
	/// 播放特效协同
	/// prefabCount= 3 (释放数量) time= 1(时间) isActive= True(开启) name=PlayEffectCoroutine 
	/// </summary>
	/// <returns>The effect coroutine.</returns>
	/// <param name="resource">Resource.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="position">Position.</param>
	/// <param name="prefabCount">Prefab count.</param>
	/// <param name="time">Time.</param>
	public static GameObject PlayEffectCoroutine(string resource, Transform parent, Vector3 position, int prefabCount, float time, bool isActive){
		// Shows the object now and schedules its return to the pool after time seconds, keeping at
		// most prefabCount spares. isActive is passed as the hide flag, so when true the object is
		// activated now and deactivated when it is pooled.
		GameObject obj = loadGameOject (resource, parent, position);
		if (obj != null) {
			if(isActive){
				obj.SetActive(isActive);
			}
			PoolManager.Instance().StartCoroutine(PoolManager.Instance().DestroyAddPoolEnumerator(obj,prefabCount,time,null,null,isActive,false));
		}		
		return obj;
	}
	
	/// <summary>
	/// 播放委托特效
	/// </summary>
	/// <returns>The effect cor delegate.</returns>
	/// <param name="resource">Resource.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="position">Position.</param>
	/// <param name="prefabCount">Prefab count.</param>
	/// <param name="time">Time.</param>
	public static GameObject PlayEffectCorDelegate(string resource, Transform parent, Vector3 position, int prefabCount, float time, PoolManager.OnDelegate onDelegate, object param, bool isActive){
		// Like PlayEffectCoroutine, but onDelegate receives the object and param just before it
		// goes back to the pool.
		GameObject obj = loadGameOject (resource, parent, position);
		if (obj != null) {
			if(isActive)
			{
				obj.SetActive(isActive);
			}
			
			PoolManager.Instance().StartCoroutine(PoolManager.Instance().DestroyAddPoolEnumerator(obj,prefabCount,time,onDelegate,param,isActive,false));
		}
		return obj;
	}

	/// <summary>
	/// 设置粒子特效播放时间
	/// </summary>
	/// <param name="obj">Object.</param>
	public static void resetObjectEffect(GameObject obj){
		// Restarts the particle systems found on active children from time 0.
		ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
		for (int i= 0; i < ps.Length; i++) {
			ps[i].time = 0;
			ps[i].Play();
		}
	}


	/// <summary>
	/// 加载道具Prefab,并且制定贴图
	/// </summary>
	/// <returns>The item oject.</returns>
	/// <param name="resource">Resource.</param>
	/// <param name="texPath">Tex path.</param>
	public static GameObject loadItemOject(string resource, string texPath, Vector3 position){
		// Loads with no parent and puts the texture on the first child Renderer. Reading material
		// gives that renderer its own material copy, so the shared material is left as it was.
		GameObject obj = PoolManager.loadGameOject (resource, null, position);
		if (obj != null) {
			Renderer render = obj.GetComponentInChildren<Renderer> ();
			Texture2D newTex = Resources.Load<Texture2D>(texPath);
			render.material.mainTexture = newTex;
		}
		return obj;
	}

	
	/// <summary>
	/// 加载特效GameObject
	/// </summary>
	/// <returns>The effect oject.</returns>
	/// <param name="resource">Resource.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="position">Position.</param>
	public static GameObject loadEffectOject(string resource, Transform parent, Vector3 position ){
		// The particle orientation step runs only when there is a parent to match.
		GameObject obj = loadGameOject(resource,parent,position);
		if (obj != null && parent!= null) {
			GameTools.SetObjectParticleEuler(obj,parent,Vector3.zero);
		}		
		return obj;
	}

	//加载游戏对象
	public static GameObject loadGameOject(string resource, Transform parent, Vector3 position ){
		// Shorter overloads fall through to the full loader with rotation and scale reset.
		return loadGameOject (resource, parent, position,false);
	}
	
	/// <summary>
	/// 加载 GameOject
	/// </summary>
	public static GameObject loadGameOject(string resource, Transform parent, Vector3 position ,bool isCaches){
		return loadGameOject(resource,parent,position,false,false,isCaches);		
	}

	/// <summary>
	/// 加载 GameOject
	/// </summary>
	public static GameObject loadGameOject(string resource, Transform parent, Vector3 position, bool isSaveRotation,bool isSaveScale,bool isCaches){		
		// The main loader. It tries the single instance, then the spare list, then a fresh
		// instance from Resources, and then places the result.
		GameObject go = null;
		//配置默认
		Quaternion rotation = Quaternion.identity;
		Vector3	Scale = Vector3.one;
		string poolName = resource;		
		
		// For example, "Effect/Fire" gives the key "Fire".
		int lineIndex = resource.LastIndexOf("/");  
		if(lineIndex > 0){
			poolName = resource.Substring(lineIndex + 1, resource.Length - lineIndex - 1 );
		}
		if (poolPrefab.ContainsKey(poolName))
		{
			go = poolPrefab[poolName];
		} 
		else if(poolPrefabList.ContainsKey(poolName)){
			
			//缓存中存在，直接取出使用
			List<GameObject> gos = poolPrefabList[poolName];
			if(gos.Count > 0){
				// Caching mode with spares returns the head at once: it is not removed, reparented
				// or repositioned.
				if(isCaches){
					return gos[0];
				}
				go = gos[0];   //故意让 对象放在列表首位
				// With several spares the head is taken out and its rotation and scale are kept
				// for isSaveRotation and isSaveScale. With exactly one, it stays as a template and
				// a copy is returned: 3 spares leave 2, while 1 spare stays 1.
				if(gos.Count > 1){
					gos.RemoveAt(0);   //用了一个再从缓存对象池移除一个
					if(go != null){
						poolPrefabList[poolName] = gos;  //移除后要重新赋值给原来的名字
						rotation = go.transform.localRotation;
						Scale = go.transform.localScale;
					}		
					
				}else{
					//模板只剩下最后一个时，当做普通的对象拷贝
					go = UnityEngine.Object.Instantiate(go) as GameObject;
					go.name = go.name.Replace ("(Clone)", string.Empty);
				}
			}
		}
		
		if (go == null)
		{
			// When the Resources load succeeds, the rotation and scale to keep come from the
			// prefab.
			GameObject prefab = Resources.Load(resource) as GameObject;
			if(prefab != null){
				rotation = prefab.transform.localRotation;
				Scale = prefab.transform.localScale;
				//缓存中没有存在，进行实例化
				go = UnityEngine.Object.Instantiate(prefab) as GameObject;
				go.name = go.name.Replace ("(Clone)", string.Empty);
				//缓存模式需要继续使用
				if(isCaches){
					List<GameObject> list = new List<GameObject>();
					list.Add(go);
					poolPrefabList[poolName] = list;
				}
			}else{
				// Returns null when neither pool nor Resources has the object.
				return null;
			}
			
			
		}
		
		//缓存模式需要继续使用
		if(isCaches){
			// In caching mode the parent argument is ignored and the object goes under the
			// manager.
			go.transform.parent = PoolManager.Instance().transform;    
		}else{
			go.transform.parent = parent;   
		}
		
		if(isSaveRotation){
			go.transform.localRotation = rotation;   //还原		
		}else{
			go.transform.localRotation = Quaternion.identity;   //还原
		}
		
		if(isSaveScale){
			go.transform.localScale = Scale;
		}else{
			go.transform.localScale = Vector3.one;
		}
		// The position is always local to whichever parent was chosen above.
		go.transform.localPosition = position;
		return go;
	}
	
	/// <summary>
	/// 加载模型资源
	/// </summary>
	/// <returns>The oject.</returns>
	/// <param name="resource">Resource.</param>
	/// <param name="objType">Object type.</param>
	public static UnityEngine.Object loadOject(string resource , Type objType){
		// Takes a pooled spare from the head without checking objType. Otherwise it returns the
		// loaded asset itself, not an instance, and logs an error with null if the asset is
		// missing.
		string poolName = resource; 
		int lineIndex = resource.LastIndexOf("/");   
		if(lineIndex > 0){                                              
			poolName = resource.Substring(lineIndex+1,resource.Length-1-lineIndex);       
		}
		UnityEngine.Object obj = null;
		
		//缓存中存在，直接取出使用        
		if (poolPrefabList.ContainsKey(poolName)){
			List<GameObject> gos = poolPrefabList[poolName];
			if(gos.Count > 0){
				obj = gos[0];   
				gos.RemoveAt(0);   
				poolPrefabList[poolName] = gos;    
			}
		}		
		if (obj == null){
			//缓存中没有存在，进行实例化
			obj = Resources.Load(resource , objType);
			//目录不存在，返回
			if(obj == null){				
				UnityEngine.Debug.LogError("PoolManager 资源中没有此模型，路径=" + resource);
				return null;
			}
		}
		return obj;
	}
	
	/// <summary>
	/// 加载gameObject
	/// </summary>
	/// <returns>The game oject.</returns>
	/// <param name="obj">Object.</param>
	public static GameObject loadGameOject(GameObject obj)
	{		
		GameObject go = null;
		// Unlike the path-based loaders, this takes the last spare rather than the first, and
		// returns it with its transform and active state untouched.
		if (obj != null && poolPrefabList.ContainsKey(obj.name)){
			
			List<GameObject> gos = poolPrefabList[obj.name];
			//找到对象
			if(gos.Count > 0){
				
				go = gos[gos.Count - 1];			
				gos.RemoveAt(gos.Count - 1);	 
				poolPrefabList[obj.name] = gos;  			
			}			
		}		
		//没有找到采用直接模型下载
		if (go == null){
			// A copy of obj keeps obj's parent and gets a zero local transform.
			go = UnityEngine.Object.Instantiate(obj) as GameObject;
			go.name = obj.name.Replace ("(Clone)", string.Empty);
			go.transform.parent = obj.transform.parent;		
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;               
			go.transform.localScale = Vector3.one;  
		}		
		return go;
	}
	

	
	/// <summary>
	/// 加载着色器的
	/// </summary>
	public static Shader loadShader(string path){
		return Resources.Load<Shader>(path);
	}

	/// <summary>
	/// 销毁 并且添加到对象池
	/// </summary>
	public static void DestroyAddPoolCoroutine(GameObject obj,int prefabCount,float delayTime,bool hideObj,bool isUI)
	{
		// Delays the return to the pool by delayTime seconds on the manager.
		Instance().StartCoroutine(Instance().DestroyAddPoolEnumerator(obj,prefabCount,delayTime,null,null,hideObj,isUI));
	}
	
	
	private IEnumerator DestroyAddPoolEnumerator(GameObject obj,int prefabCount,float delayTime,OnDelegate onDelegate, object param,bool hideObj,bool isUI)
	{
		// Order: wait, then the delegate, then pooling, so the delegate still sees the object
		// before it is hidden or reparented.
		yield return new WaitForSeconds(delayTime);		
		if(onDelegate != null)
		{
			onDelegate(obj,param);
		}	
		DestroyAddPool(obj,prefabCount,isUI,hideObj);
	}
		
	/// <summary>
	/// 销毁指定的游戏对象，把它重新放到缓存池中
	/// </summary>
	public static void DestroyAddPool(GameObject obj, int prefabCount)
	{
		DestroyAddPool(obj,prefabCount,false,false);
	}
	
	/// <summary>
	/// Names held in poolPrefab are never added to a list. For others, a full list destroys the
	/// object: with prefabCount 3, a list of 3 destroys it, while a list of 2 grows to 3. A name
	/// with no list gets a new one.
	/// </summary>
	public static void DestroyAddPool(GameObject obj, int prefabCount, bool isUI, bool isHide)
	{
		if (obj == null)
		{
			return;
		}
		if(isHide)
		{
			obj.SetActive(false);	//隐藏掉	
		}
		
		//从缓存池中，找到此有隐藏（不被删除）对象
		String poolName = obj.name.Replace ("(Clone)", string.Empty);
		if (!poolPrefab.ContainsKey(poolName))
		{	
			List<GameObject> gos = null;
			if (poolPrefabList.ContainsKey(poolName))
			{	
				gos = poolPrefabList[poolName];
				if(gos.Count >= prefabCount){		
					UnityEngine.Object.Destroy(obj as GameObject);
					return;
				}
			}
			else
			{
				gos =  new List<GameObject>();
				poolPrefabList.Add(poolName, gos);
			}			
			gos.Add(obj);
		}
		
		// Non-UI objects move under the manager at local zero, even when their name is in
		// poolPrefab. UI objects keep their parent.
		if(!isUI)
		{
			obj.transform.parent = PoolManager.Instance().transform;		
			obj.transform.localPosition = Vector3.zero;		
		}
	}
	
	//-----------------------Coroutine----------------------------
	
	/// <summary>
	/// 启动一个协程
	/// </summary>
	public static Coroutine StartCoroutineLua(DelegateLuaMethod luaMethod,object self,object parame,float time)
	{
		// After time seconds, calls luaMethod(self, parame) and returns the Coroutine handle.
		return Instance().StartCoroutine(Instance().CoroutineLuaMethod(luaMethod,self,parame,time));
	}
	public IEnumerator CoroutineLuaMethod(DelegateLuaMethod luaMethod,object self, object parame, float time)
	{
		yield return new WaitForSeconds(time);
		if(luaMethod != null)
		{
			luaMethod(self,parame);
		}
	}
	/// <summary>
	/// 停止所有的携程
	/// </summary>
	public static void StopAllCoroutineLua()
	{
		// This stops every coroutine on the manager, including pending pool returns and Lua calls.
		Instance().StopAllCoroutines();
	}
	
	
	/// <summary>
	/// 加载游戏场景
	/// </summary>
	public AsyncOperation aop;
	/// <summary>
	/// Clearing the Lua callback keeps Update from firing one left by an earlier LoadGameSenceLua.
	/// These IEnumerators must be started with StartCoroutine before aop is set.
	/// </summary>
	public IEnumerator LoadGameSence(string sceneName)
	{       
		loadSceneLuaMethod = null;
		aop = SceneManager.LoadSceneAsync(sceneName);       
		yield return aop;   
	}
	
	private DelegateLuaMethod loadSceneLuaMethod;
	/// <summary>
	/// 加载游戏场景（Lua）
	/// </summary>
	public IEnumerator LoadGameSenceLua(string sceneName, DelegateLuaMethod luaMethod)
	{       
		loadSceneLuaMethod = luaMethod;
		aop = SceneManager.LoadSceneAsync(sceneName);       
		yield return aop;   
	}
	
	void Update(){
		// A Unity async load reports 0.9 once loading is done and only activation remains. The
		// callback fires once, then both fields are cleared.
		if (aop != null && aop.progress >= 0.9f) {
			if(loadSceneLuaMethod != null)
			{
				loadSceneLuaMethod(null,null);
			}
			aop = null;
			loadSceneLuaMethod = null;
		}
	}
	

	/// <summary>
	/// 销毁指定的游戏对象，从缓存池清除
	/// </summary>
	public static void RemovePool(GameObject obj)
	{
		// Destroys the single stored object for the name, or all its spares, and removes the key.
		// obj itself is destroyed only if it is one of those.
		String poolName = obj.name.Replace ("(Clone)", string.Empty);
		
		if (poolPrefab.ContainsKey(poolName)) 
		{			
			UnityEngine.Object.Destroy(poolPrefab[poolName]);
			poolPrefab.Remove(poolName);			 
			return;                
		} 
		else if (poolPrefabList.ContainsKey(poolName)) 
		{			
			List<GameObject> gos = poolPrefabList[poolName];
			for(int i=0;i<gos.Count;i++)
			{
				if(gos[i] != null)
				{
					UnityEngine.Object.Destroy(gos[i]);
				}
			}				
			gos.Clear();			
			poolPrefabList.Remove(poolName);			
			return;           
		}			
	} 
	
	/// <summary>
	/// 清空缓存池
	/// </summary>
	public static void ClearPool()
	{		
		// Destroys every stored single instance and every spare, then empties both maps.
		foreach (string key in poolPrefab.Keys){			
			GameObject poolObj = poolPrefab[key];			
			UnityEngine.Object.Destroy(poolObj);
		}
		poolPrefab.Clear();
		
		foreach (string key in poolPrefabList.Keys){			
			List<GameObject> gos = poolPrefabList[key];	
			for(int i=0;i<gos.Count;i++){
				UnityEngine.Object.Destroy(gos[i]);
			}
			gos.Clear();
		}
		poolPrefabList.Clear();		
	}
	
	/// <summary>
	/// These delegates carry CSharpCallLua so Lua functions can be passed where they are expected.
	/// </summary>
	[CSharpCallLua]
	public delegate void DelegateLuaMethod(object self,object parame);
	[CSharpCallLua]
	public delegate void OnDelegate(GameObject obj, object param );
}
