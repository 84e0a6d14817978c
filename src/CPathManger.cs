/*
 * Returns the device folders for saved data, the CDN select file and camera images, creating each
 * folder before returning its path.
 */
using UnityEngine;
using System;
using System.IO;

public class CPathManger
{
	static string strCaches = "Caches";
	static string strPrivateDocuments = "privateDocuments";
	public static string getBasePath()
	{
		string sPath = null;
		
		sPath = UnityEngine.Application.persistentDataPath;
		// Keeps only the piece after the first "data/" match: "/x/data/pkg/files" gives
		// "/data/data/pkg/files", while "/data/data/pkg/files" keeps the empty middle piece and
		// gives "/data/data/".
		string[] splitText = System.Text.RegularExpressions.Regex.Split(sPath, "data/");
		if(splitText == null || splitText.Length <= 1)
		{
			sPath = "/data/data/com.fenreto.block";
		}
		else
		{
			sPath = "/data/data/" + splitText[1];
		}
		
		if(!Directory.Exists(sPath))
		{
			Directory.CreateDirectory(sPath);
		}
		
		return sPath;
	}
	
	public static string GetIMGPath()
	{
		string sPath = null;
		sPath = "/mnt/sdcard/DCIM/Camera";
		Directory.CreateDirectory(sPath);
		
		return sPath;
	}
	
	public static string GetIMGPathDelDocPath()
	{
		string sPath = null;
		sPath = "/mnt/sdcard/DCIM/Camera";
		
		Directory.CreateDirectory(sPath);
		
		
        return sPath;
    }
    
    public static string getCDNSelectPath()
    {
    	// The base path call only creates its folder; the value is replaced, so the download
    	// folder is always returned.
    	string sPath = getBasePath();
    	try
    	{
    		sPath = "/mnt/sdcard/DownLoad";
		
    		if(!Directory.Exists(sPath))
    		{
    			Directory.CreateDirectory(sPath);
    		}
    	}
    	catch(System.Exception e)
    	{
    		Debug.LogError("syrino getCDNSelectPath e : " + e.StackTrace);
    	}
		
    	return sPath;
    }
}
