using System;
using System.IO;
using System.Diagnostics;
using System.Text;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using XLua;

[LuaCallCSharp (GenFlag.No)]
public class LoadFileUtil : MonoBehaviour
{
	//-------------------Main-----------------
	private const string TAG = "LoadFileUtil ";

	/// <summary>
	/// 加载Txt文档数据
	///txtFileName txt文件名称，如：PreClassExam.txt
	/// </summary>
	public static string LoadTxtData (string txtFileName) 
	{	
		bool isAndroidGetAssetsData = false;
		
		if(API.isHaveDownloadBundle)
		{//访问下载资源				
			isAndroidGetAssetsData = true;
		}
		
		if(!isAndroidGetAssetsData)
		{				
			// Reads "Builds/Txt/<name>" under Application.dataPath as UTF-8 text, or returns
			// null if the file is missing.
			String filePath = Application.dataPath + "/Builds/Txt/" + txtFileName;
			if(!File.Exists(filePath)) 
			{
				UnityEngine.Debug.LogError("文件"+filePath+"不存在");
				return null;
			}
			byte[] file_Bs = File.ReadAllBytes(filePath);
			string dataStr = Encoding.UTF8.GetString(file_Bs);
			return dataStr;			
		}		
		return null;		
	}	
}
