/*
 * Stores values of type T, or lists of T, as binary-formatted files on device storage and reads
 * them back. When no file is on disk, or the file cannot be read, it falls back to a bundled
 * Resources asset. Every method first checks the shared CFileManger.m_bFileSaveLoadLock flag;
 * while it is set, saves report failure and loads return default or null without touching disk.
 * Paths come from CPathManger: the one name equal to
 * CFileManger.mcd_fileNameInfo.fileDataCDNSelect goes to the CDN select folder, and all other
 * names go to the base path. After each successful write, the file's digest from CEnc.GetMD5OfFile
 * is stored under the file name through CEncPlayerPreData.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

public class CFileIOManager <T>
{
	/// <summary>
	/// Appended to every disk path, so name "stage1" becomes base + "/stage1.dat"; it is never
	/// added to Resources lookups, which take names without an extension.
	/// </summary>
	public string ex = ".dat";
	/// <summary>
	/// Folder inside Resources used by the load fallbacks, so name "x" is looked up as
	/// "StageDatas/x".
	/// </summary>
	private string ResourcePath = "StageDatas/";
	
	/// <summary>
	/// Returns true only after the object is serialized and the stream closed; the digest is taken
	/// after Close so it covers the complete file.
	/// </summary>
	public bool SaveFile(T obj, string strFileName)
	{
		if( CFileManger.m_bFileSaveLoadLock ) return false;
		
		string sPath = null;
		try
		{
			sPath = CPathManger.getBasePath() + "/" + strFileName + ex;
			// Only an exact, case-sensitive match redirects the file to the CDN select folder.
			if(strFileName.Equals( CFileManger.mcd_fileNameInfo.fileDataCDNSelect ))
			{
				sPath = CPathManger.getCDNSelectPath() + "/" + strFileName + ex;
			}
		
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Create(sPath);
		
			bf.Serialize(file, obj);
			file.Close();

			string md5 = CEnc.GetMD5OfFile(sPath);
			// A null digest leaves any digest stored earlier for this name unchanged.
			if(md5 != null)
			{
				CEncPlayerPreData.SetEncString(strFileName, md5);
			}
		}
		catch(System.Exception e)
		{
			Debug.LogError ("syrino CFileIOManager SaveFile error : " + e.Message.ToString());
			// Removes a partly written file so a later load falls back to the bundled resource
			// instead of failing on it.
			if(isExistFile( strFileName ))
			{
				File.Delete(sPath);
			}
			return false;
		}
		return true;
	}
	
	
	//1.0.3 코루틴 함수 추가
	public IEnumerator CorSaveFile(T obj, string strFileName)
	{
		// Works like SaveFile, but as a coroutine: all the work runs synchronously on the first
		// step, then it yields once; a set lock ends it without yielding.
		if( CFileManger.m_bFileSaveLoadLock ) yield break;
		
		string sPath = null;
		try
		{
			sPath = CPathManger.getBasePath() + "/" + strFileName + ex;
			if(strFileName.Equals( CFileManger.mcd_fileNameInfo.fileDataCDNSelect ))
			{
				sPath = CPathManger.getCDNSelectPath() + "/" + strFileName + ex;
			}
			
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Create(sPath);
			
			bf.Serialize(file, obj);
			file.Close();
			
			string md5 = CEnc.GetMD5OfFile(sPath);
			if(md5 != null)
			{
				CEncPlayerPreData.SetEncString(strFileName, md5);
			}

			// Incremented only after a complete write; failures below are logged and swallowed,
			// and the coroutine yields the same value either way.
			CMainSceneManager.Instance.m_nCalcStageCount++;
		}
		catch(System.Exception e)
		{
			Debug.LogError ("syrino CFileIOManager SaveFile error : " + e.Message.ToString());
			if(isExistFile( strFileName ))
			{
				File.Delete(sPath);
			}
		}
		yield return 0;
	}
	
	/// <summary>
	/// A disk file is read first; if it is absent or fails to deserialize, the bundled resource is
	/// used and also written to disk through SaveFile, so the next call reads the file. Returns
	/// default(T) when locked or when neither source exists.
	/// </summary>
	public T LoadFile(string strFileName)
	{
		T retValue;
		// Built outside the try, so a null strFileName throws to the caller here, unlike
		// LoadFileNoMD5.
		string readPath = CPathManger.getBasePath() + "/" + strFileName + ex;
		if(strFileName.Equals( CFileManger.mcd_fileNameInfo.fileDataCDNSelect ))
		{
			readPath = CPathManger.getCDNSelectPath() + "/" + strFileName + ex;
		}
		
		try
		{
			if( CFileManger.m_bFileSaveLoadLock ) return default(T);
			if( File.Exists(readPath))
			{
				BinaryFormatter bf = new BinaryFormatter();
				using (FileStream file = File.Open(readPath, FileMode.Open))
				{
					retValue = (T)bf.Deserialize(file);
					file.Close();
				}
				return retValue;
			}
			else
			{
				// A missing asset, or one that is not a TextAsset, yields null and leads to
				// default(T).
				UnityEngine.TextAsset texasset = Resources.Load(ResourcePath + strFileName) as UnityEngine.TextAsset;
				if(texasset != null)
				{
					BinaryFormatter bf = new BinaryFormatter();
					MemoryStream stream = new MemoryStream(texasset.bytes);
					retValue = (T)bf.Deserialize(stream);
					stream.Close();
					//신규저장
					SaveFile(retValue, strFileName);
					return retValue;
				}
				
				return default(T);
			}
		}
		catch(System.Exception e)
		{
			// Reached when the disk file exists but cannot be read; the resource copy then
			// overwrites it. If the resource itself fails to deserialize, that exception leaves
			// the method.
			Debug.LogError("syrino error resource date using : strFileName : " + strFileName + " e : " + e.StackTrace);
			UnityEngine.TextAsset texasset = Resources.Load(ResourcePath + strFileName) as UnityEngine.TextAsset;
			if(texasset != null)
			{
				BinaryFormatter bf = new BinaryFormatter();
				MemoryStream stream = new MemoryStream(texasset.bytes);
				retValue = (T)bf.Deserialize(stream);
				stream.Close();
				//신규저장
				SaveFile(retValue, strFileName);
				return retValue;
			}
			
			return default(T);
		}
	}
	
	/// <summary>
	/// Same flow as LoadFile, except that the lock check and path building sit inside the try, so
	/// errors there also take the resource fallback.
	/// </summary>
	public T LoadFileNoMD5(string strFileName)
	{
		T retValue;
		
		try
		{
			if( CFileManger.m_bFileSaveLoadLock ) return default(T);
			string readPath = CPathManger.getBasePath() + "/" + strFileName + ex;
			if(strFileName.Equals( CFileManger.mcd_fileNameInfo.fileDataCDNSelect ))
			{
				readPath = CPathManger.getCDNSelectPath() + "/" + strFileName + ex;
			}
			if(File.Exists(readPath))
			{
				BinaryFormatter bf = new BinaryFormatter();
				using (FileStream file = File.Open(readPath, FileMode.Open))
				{
					retValue = (T)bf.Deserialize(file);
					file.Close();
				}
				return retValue;
			}
			else
			{
				UnityEngine.TextAsset texasset = Resources.Load(ResourcePath + strFileName) as UnityEngine.TextAsset;
				if(texasset != null)
				{
					BinaryFormatter bf = new BinaryFormatter();
					MemoryStream stream = new MemoryStream(texasset.bytes);
					retValue = (T)bf.Deserialize(stream);
					stream.Close();
					//신규저장
					SaveFile(retValue, strFileName);
					return retValue;
				}
				
				return default(T);
			}
		}
		catch(System.Exception e)
		{
			Debug.LogError("syrino error resource date using : strFileName : " + strFileName + " e : " + e.StackTrace);
			UnityEngine.TextAsset texasset = Resources.Load(ResourcePath + strFileName) as UnityEngine.TextAsset;
			if(texasset != null)
			{
				BinaryFormatter bf = new BinaryFormatter();
				MemoryStream stream = new MemoryStream(texasset.bytes);
				retValue = (T)bf.Deserialize(stream);
				stream.Close();
				//신규저장
				SaveFile(retValue, strFileName);
				return retValue;
			}
			
			return default(T);
		}
	}
	
	/// <summary>
	/// Uses the same path rule as the save and load methods; a set lock makes it report false even
	/// when the file exists.
	/// </summary>
	public bool isExistFile(string strFileName)
	{
		if( CFileManger.m_bFileSaveLoadLock ) return false;
		
		string readPath = CPathManger.getBasePath() + "/" + strFileName + ex;
		if(strFileName.Equals( CFileManger.mcd_fileNameInfo.fileDataCDNSelect ))
		{
			readPath = CPathManger.getCDNSelectPath() + "/" + strFileName + ex;
		}

		if( File.Exists(readPath) )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same as SaveFile for a whole List&lt;T&gt;, except that a failed write leaves any partial
	/// file in place.
	/// </summary>
	public bool SaveFileList(List<T> list, string strFileName)
	{
		if( CFileManger.m_bFileSaveLoadLock ) return false;
		
		string sPath = null;
		try
		{
			sPath = CPathManger.getBasePath() + "/" + strFileName + ex;
			if(strFileName.Equals( CFileManger.mcd_fileNameInfo.fileDataCDNSelect ))
			{
				sPath = CPathManger.getCDNSelectPath() + "/" + strFileName + ex;
			}
				
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Create(sPath);
			bf.Serialize(file, list);
			file.Close();
			
			string md5 = CEnc.GetMD5OfFile(sPath);
			if(md5 != null)
			{
				CEncPlayerPreData.SetEncString(strFileName, md5);
			}
		}
		catch(System.Exception e)
		{
			Debug.LogError ("syrino CFileIOManager SaveFileList strFileName : " + strFileName + " error : " + e.Message.ToString());
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// LoadFileList 는 list로 저장된 데이터를 읽어오는 함수.
	/// </summary>
	/// <returns>The file list.</returns>
	/// <param name="strFileName">String file name.</param>
	public List<T> LoadFileList(string strFileName)
	{
		// Null is returned for a set lock and for a missing file with no bundled asset; an empty
		// list comes back only if one was stored.
		List<T> retValue = null;
		try
		{
			if( CFileManger.m_bFileSaveLoadLock ) return retValue;
			string readPath = CPathManger.getBasePath() + "/" + strFileName + ex;
			if(strFileName.Equals( CFileManger.mcd_fileNameInfo.fileDataCDNSelect ))
			{
				readPath = CPathManger.getCDNSelectPath() + "/" + strFileName + ex;
			}
			if( File.Exists(readPath))
			{
				BinaryFormatter bf = new BinaryFormatter();
				using (FileStream file = File.Open(readPath, FileMode.Open))
				{
					retValue = (List<T>)bf.Deserialize(file);
					file.Close();
				}
			}
			else
			{
				UnityEngine.TextAsset texasset = Resources.Load(ResourcePath + strFileName) as UnityEngine.TextAsset;
				if(texasset != null)
				{
					BinaryFormatter bf = new BinaryFormatter();
					MemoryStream stream = new MemoryStream(texasset.bytes);
					retValue = (List<T>)bf.Deserialize(stream);
					stream.Close();
					//신규저장
					SaveFileList (retValue, strFileName);
				}
				else
				{
					retValue = null;
				}
			}
		}
		catch(System.Exception e)
		{
			// As in LoadFile, a corrupt disk file is replaced by the bundled list, and a failure
			// in this fallback propagates.
			Debug.LogError("syrino error resource date using : strFileName : " + strFileName + " e : " + e.StackTrace);
			UnityEngine.TextAsset texasset = Resources.Load(ResourcePath + strFileName) as UnityEngine.TextAsset;
			if(texasset != null)
			{
				BinaryFormatter bf = new BinaryFormatter();
				MemoryStream stream = new MemoryStream(texasset.bytes);
				retValue = (List<T>)bf.Deserialize(stream);
				stream.Close();
				//신규저장
				SaveFileList (retValue, strFileName);
			}
			else
			{
				retValue = null;
			}
		}
		
		return retValue;
	}

	/// <summary>
	/// Follows the same steps as LoadFileList; no digest is read here.
	/// </summary>
	public List<T> LoadFileListNoMD5(string strFileName)
	{
		List<T> retValue = null;
		
		try
		{
			if( CFileManger.m_bFileSaveLoadLock ) return retValue;
			string readPath = CPathManger.getBasePath() + "/" + strFileName + ex;
			if(strFileName.Equals( CFileManger.mcd_fileNameInfo.fileDataCDNSelect ))
			{
				readPath = CPathManger.getCDNSelectPath() + "/" + strFileName + ex;
			}
			if( File.Exists(readPath))
			{
				BinaryFormatter bf = new BinaryFormatter();
				using (FileStream file = File.Open(readPath, FileMode.Open))
				{
					retValue = (List<T>)bf.Deserialize(file);
					file.Close();
				}
			}
			else
			{
				UnityEngine.TextAsset texasset = Resources.Load(ResourcePath + strFileName) as UnityEngine.TextAsset;
				if(texasset != null)
				{
					BinaryFormatter bf = new BinaryFormatter();
					MemoryStream stream = new MemoryStream(texasset.bytes);
					retValue = (List<T>)bf.Deserialize(stream);
					stream.Close();
					//신규저장
					SaveFileList (retValue, strFileName);
				}
				else
				{
					retValue = null;
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.LogError("syrino error resource date using : strFileName : " + strFileName + " e : " + e.StackTrace);
			UnityEngine.TextAsset texasset = Resources.Load(ResourcePath + strFileName) as UnityEngine.TextAsset;
			if(texasset != null)
			{
				BinaryFormatter bf = new BinaryFormatter();
				MemoryStream stream = new MemoryStream(texasset.bytes);
				retValue = (List<T>)bf.Deserialize(stream);
				stream.Close();
				//신규저장
				SaveFileList (retValue, strFileName);
			}
			else
			{
				retValue = null;
			}
		}

		return retValue;
	}
}
