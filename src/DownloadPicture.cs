/*
 * Loads images into NGUI textures through a queue held in five parallel lists on one lazily
 * created, scene-persistent instance. DownloadPic adds a request and starts a coroutine only if
 * none is running. Each StartDownloadPic run handles the request at index 0. It uses the saved
 * file unless the download is forced or the file can't be read. Otherwise it fetches the URL with
 * WWW, saves image replies and decodes GIFs with GifDecoder or other formats with LoadImage, then
 * sets the texture and calls the callback. DownloadNextPic then drops the head and chains the next
 * run. A 5-second Invoke timer advances the queue past a request that never returns.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using XLua;

//游戏对象 

/// <summary>
/// 下载图片3DUI.cs   
/// </summary>
[LuaCallCSharp (GenFlag.No)]
public class DownloadPicture : MonoBehaviour
{
	//------------main-----------------------------------------------------------------
	private const string TAG = "DownloadPicture ";
	/// <summary>
	/// The single instance every static call goes through, created on the first DownloadPic call
	/// and kept across scene loads so the queue survives.
	/// </summary>
	static DownloadPicture self;

	/// <summary>
	/// The five lists are parallel: index i of each belongs to the same request, so they are always
	/// added to and removed from together, and index 0 is the request in progress.
	/// </summary>
	List<string> urlArr = new List<string>();
	List<string> saveFilePathArr = new List<string>();
	List<bool> isForceDownloadArr = new List<bool>();
	List<UITexture> uiTexArr = new List<UITexture>();
	List<Callback2_B_Inside> callBackArr = new List<Callback2_B_Inside>();
	
	/// <summary>
	/// 下载图片
	/// </summary>
	/// <param name="url">路径</param>
	/// <param name="saveFilePath">保存下来的文件路径</param>
	/// <param name="isForceDownload">true时始终强制下载，false时如果文件已存在，不再下载</param>
	/// <param name="isAlpha">true时显示渐变效果</param>
	public static void DownloadPic (string url,string saveFilePath, bool isForceDownload, UITexture uiTex, Callback2_B_Inside callBack = null, bool isAlpha = false) 
	{

		// The fade is set up at once, before any texture arrives: alpha drops to 0 and an existing
		// or new TweenAlpha restarts from 0 to 1 over 0.5 seconds.
		if (isAlpha && uiTex != null) {
			TweenAlpha tw = uiTex.GetComponent<TweenAlpha>();
			if (tw == null) {
				tw = uiTex.gameObject.AddComponent<TweenAlpha>();
			}

			uiTex.alpha = 0;
			tw.from = 0;
			tw.to = 1;
			tw.duration = 0.5f;
			tw.enabled = true;
			tw.ResetToBeginning();
		}
		
		if (self == null) {
			GameObject go = new GameObject(TAG);
			DontDestroyOnLoad(go);
			self = go.AddComponent<DownloadPicture>();
		}
		self.urlArr.Add (url);
		self.saveFilePathArr.Add (saveFilePath);
		self.isForceDownloadArr.Add(isForceDownload);
		self.uiTexArr.Add(uiTex);
		self.callBackArr.Add(callBack);
		string log_s = "DownloadPicture 下载图片加入 url="+url+ ",saveFilePath="+saveFilePath+",isForceDownload="+isForceDownload+",callBack="+callBack+",isDownloadIng="+self.isDownloadIng;
		CTools.writeLog(CGameSet.resFullPath,GameLog.GetLogFileName("Net_"),log_s,true);
		// Only one coroutine may run, since each reads index 0; a request queued while one runs is
		// picked up later when DownloadNextPic chains the next run.
		if (!self.isDownloadIng) {
			self.StartCoroutine(self.StartDownloadPic());
		}
	}
	

	/// <summary>
	/// 开始下载图片
	/// </summary>	
	bool isWaitWwwResult = false;
	/// <summary>
	/// Stays true from the start of a run until the queue is empty. The two fields below copy the
	/// head request so the timeout handler can still report it after the coroutine is stopped.
	/// </summary>
	bool isDownloadIng = false;
	string url_CurDownload;
	Callback2_B_Inside callBack_CurDownload;
	IEnumerator StartDownloadPic() { 
		isWaitWwwResult = false;
		isDownloadIng = true;
		string url = self.urlArr[0];
		string saveFilePath = self.saveFilePathArr [0];
		bool isForceDownload = self.isForceDownloadArr [0];
		UITexture uiTex = self.uiTexArr[0];
		Callback2_B_Inside callBack = self.callBackArr[0];
		url_CurDownload = url;
		callBack_CurDownload = callBack;
		bool nextStartDownload = false;
		bool isNeedDownload = false;
		// Forced requests always download; otherwise a readable saved file is shown without any
		// network use, and a missing or unreadable file is downloaded.
		if (isForceDownload) {
			isNeedDownload = true;
		}
		else if (File.Exists (saveFilePath)) { //文件是否已经存在 
			// Code before the first yield runs inside StartCoroutine, so waiting one frame here
			// lets DownloadPic return before a cache-hit callback fires.
			yield return null;
			Texture2D tex2D = null;
			byte[] bytes_Pic = CTools.readFileToBytes(saveFilePath);
			if(bytes_Pic != null)
			{
				// For a saved file the format comes from its path; for a download it comes from
				// the Content-Type header instead.
				CTools.FileExtension fileExtensionType = CTools.CheckFileExtension(saveFilePath);
				if(CPrint.isPrint)
				{
					Debug.LogWarning("DownloadPicture 文件存在，文件类型="+fileExtensionType);
				}
				if (fileExtensionType == CTools.FileExtension.GIF) {//gif格式
					GifDecoder deGif = new GifDecoder();
					tex2D = deGif.decode2Texture2D (bytes_Pic);
					SetTexToObj(uiTex,tex2D);
					CallBack(callBack,url,bytes_Pic);
					nextStartDownload = true;
					if(CPrint.isPrint)
					{
						Debug.LogWarning( "DownloadPicture 文件gif存在，并且取到，准备下载下一个");
					}
				} 
				else {//其他格式  
					//加载Texture    	
					tex2D = new Texture2D(4, 4, TextureFormat.RGBA32, false);
					// The 4x4 size is only a start; LoadImage resizes the texture to the decoded
					// image.
					tex2D.LoadImage(bytes_Pic);
					SetTexToObj(uiTex,tex2D);
					CallBack(callBack,url,bytes_Pic);
					nextStartDownload = true;
					if(CPrint.isPrint)
					{
						Debug.LogWarning( "DownloadPicture 文件存在，并且取到，准备下载下一个");
					}
				} 
			}
			else{//文件存在，但没有正确取到
				isNeedDownload = true;
				if(CPrint.isPrint)
				{
					Debug.LogWarning( "DownloadPicture 文件存在，但没取到，需要下载");
				}
			}
		} 
		else {//文件不存在
			isNeedDownload = true;
			if(CPrint.isPrint)
			{
				Debug.LogWarning( "DownloadPicture 文件不存在，需要下载");
			}
		}
		
		string log_s = "DownloadPicture 开始下载图片 url="+url+ ",saveFilePath="+saveFilePath+",isForceDownload="+isForceDownload+",isNeedDownload="+isNeedDownload+",callBack="+callBack;
		if(CPrint.isPrint)
		{
			Debug.LogWarning (log_s);
		}
		CTools.writeLog(CGameSet.resFullPath,GameLog.GetLogFileName("Net_"),log_s,true);
		
		// A needed download with an empty url makes no request and no callback; the queue just
		// moves on.
		if (isNeedDownload&&!string.IsNullOrEmpty (url)) {
			string url_Https = url;
			url_Https = CTools.HttpToHttps(url_Https);
			WWW www = new WWW (url_Https);

			//有可能www一直没有返回结果，卡住了，下面这行代码，可以在5秒左右无响应的返回null，已经保证下一个会继续下载
			isWaitWwwResult = true;
			// Cancelling first clears any timer left from an earlier request, so only this
			// request's 5-second timer can fire.
			CancelInvoke ("InvokeWaitWwwResult");
			Invoke ("InvokeWaitWwwResult", 5);

			yield return www;

			// Once the yield returns, the timer and flag are cleared, so the timeout can't act on
			// a request that already completed.
			CancelInvoke ("InvokeWaitWwwResult");
			isWaitWwwResult = false;

			log_s = "DownloadPicture www.error=" + www.error+",url="+url+",url_Https="+url_Https+",callBack="+callBack;
			if(CPrint.isPrint)
			{
				Debug.LogWarning (log_s);
			}
			CTools.writeLog(CGameSet.resFullPath,GameLog.GetLogFileName("Net_"),log_s,true);
			if (string.IsNullOrEmpty (www.error)) {
				//文件格式
				//只有在下载的情况下才保存
				string contentType = www.responseHeaders.ContainsKey ("CONTENT-TYPE") ? www.responseHeaders ["CONTENT-TYPE"] : "";
				// A header such as "image/gif" splits into ["image","gif"]. Only image types are
				// saved and shown; a non-image reply, or one with no type, gets no callback at all.
				string[] contents = contentType.Split ('/');
				if (contents [0] == "image") { 
					if(CPrint.isPrint)
					{
						Debug.LogWarning("DownloadPicture contents[1].ToLower()="+contents[1].ToLower());
					}
					//保存文件 						 
					CTools.writeFileFromBytes(www.bytes,saveFilePath);
					//显示
					
					Texture2D tex2D = null;
					if (contents [1].ToLower() == "gif") {//gif格式
						byte[] bytes = www.bytes;
						GifDecoder deGif = new GifDecoder();
						tex2D = deGif.decode2Texture2D (bytes);
						SetTexToObj(uiTex,tex2D);
						CallBack(callBack,url,bytes);

						if(CPrint.isPrint)
						{
							Debug.LogWarning( "DownloadPicture 文件gif下载到，准备下载下一个");
						}
					} 
					else {//其他格式  
						//加载Texture    
						tex2D = new Texture2D(4, 4, TextureFormat.RGBA32, false);
						//加载图片数据
						tex2D.LoadImage(www.bytes);		
						SetTexToObj(uiTex,tex2D);
						CallBack(callBack,url,www.bytes);

						if(CPrint.isPrint)
						{
							Debug.LogWarning( "DownloadPicture 文件下载到，准备下载下一个");
						}
					} 
				} 
			} else {
				// A failed request still calls back, with null data.
				CallBack(callBack,url,null);
			}
			// The queue advances after success, error or a non-image reply alike.
			nextStartDownload = true;
			www.Dispose();

		} else {
			nextStartDownload = true;
		}
		if (nextStartDownload) {
			DownloadNextPic();
		}
	}
	
	/// <summary>
	/// Called at the end of each run and by the timeout. It removes the finished head from all five
	/// lists and then either starts a new coroutine for the next request or clears isDownloadIng.
	/// </summary>
	void DownloadNextPic(){
		if (self == null) {
			return;
		}
		if (self.urlArr.Count <= 0) {
			this.isDownloadIng = false;
		}
		// Any exception from RemoveAt, such as on empty lists, is swallowed, and the count check
		// below still settles isDownloadIng.
		try{
			self.urlArr.RemoveAt (0);
			self.saveFilePathArr.RemoveAt (0);
			self.isForceDownloadArr.RemoveAt (0);
			self.uiTexArr.RemoveAt(0);
			self.callBackArr.RemoveAt(0);
		}
		catch(Exception)
		{}
		if (self.urlArr.Count > 0) {
			StartCoroutine (StartDownloadPic());
		} else {
			this.isDownloadIng = false;
		}
	}

	//设置Texture
	private void SetTexToObj(UITexture _uiTex,Texture2D tex2D)
	{
		if(CPrint.isPrint)
		{
			Debug.LogWarning("DownloadPicture SetTexToObj() _uiTex="+_uiTex);
		}
		// A null texture target is allowed: the image is decoded and the callback still runs, but
		// nothing is shown.
		if(_uiTex == null)
		{
			return;
		}
		_uiTex.mainTexture = tex2D;
	}


	//下载完成回调
	private void CallBack(Callback2_B_Inside callBack,string url,byte[] data)
	{
		if (callBack != null) {
			callBack (url,data);
		}
	}


	/// <summary>
	/// 经通信测试，有可能www一直没有返回结果，下面的代码可以触发，返回null
	/// </summary>
	void InvokeWaitWwwResult(){
		// This fires only while www has not returned. It stops the hung coroutine, so a late reply
		// cannot report this request again, then reports null data and moves on to the next request.
		if (this.isWaitWwwResult) {
			StopAllCoroutines ();
			string log_s = "DownloadPicture 下载 url=" + url_CurDownload+",www一直没有返回结果,callBack="+callBack_CurDownload;
			if(CPrint.isPrint)
			{	
				Debug.LogError (log_s);
			}
			CTools.writeLog(CGameSet.resFullPath,GameLog.GetLogFileName("Net_"),log_s,true);
			//对没有返回处理好的WWW下载没有做考虑，常用于Wifi丢包的情况
			if(!string.IsNullOrEmpty(url_CurDownload)  && callBack_CurDownload != null)
			{
				CallBack(callBack_CurDownload,url_CurDownload,null);
			}
			
			// The stopped coroutine can't advance the queue itself, so the timeout does it.
			DownloadNextPic();
		}
	}
}
