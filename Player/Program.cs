// The start: a console host that plays the engine's part. It boots the engine stand-in, gives each
// scene that the game loads the objects that the scene holds (the code finds them there and never
// creates them), runs the frame loop and prints the log. Scenes themselves are not written. It also
// stands in for the player's finger, tapping what a new user would tap: the button that the screen
// offers.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	// Scene name -> the entry objects of the scene: one GameObject each, with its real component
	// ("A+B": one object with both; CMainSceneManager, used in every scene, keeps no object of its
	// own across scene loads and lives on CScreenManager's, which does; "A/Child:C": A's child of
	// that name (a serialized reference's blank object is named after its field) with component C).
	static readonly Dictionary<string, string[]> s_dicScenes = new Dictionary<string, string[]>
	{
		{ "Main", new[] { "CMainSceneManager+CScreenManager", "CSceneChageManager", "CLoginWrapper", "CLoginGlobal", "CLoginManager",
			"CFileManger", "CLogFileManager", "CNewLogDataManager", "CLocaleManager", "CAccelerometerManager", "CAssetBundleManager",
			"BundleData", "CHeartManager", "CLodingNotAniManager", "uGUISpritePackerManager", "InappManager", "StaticCoroutine", "CInfinityTimer",
			"CMainSceneManager/m_objVideo:MeshRenderer", "CMainSceneManager/m_objVideo:MediaPlayerCtrl" } },
		{ "TitleScene", new[] { "CItroSoundManager+AudioSource", "CTitleManager", "CTitleSceneInitManager", "CreateSingleton",
			"CTitleManager/Label327:UnityEngine.UI.Text", "CTitleManager/Label328:UnityEngine.UI.Text", "CTitleManager/Label329:UnityEngine.UI.Text" } },
		{ "MapScene", new[] { "CMapManager", "CMapUIManager", "CGameUITopManager", "CMapManager/m_MapCamera:Camera",
			"CMapSoundManager+AudioSource", "CMapSoundManager/ObjBGM:AudioSource",
			"CMapManager/m_MapTouchManager:BoxCollider", "CMapManager/m_MapUICamera:Camera", "CMapManager/m_cMapBossManagerFinal:CSpineMiddlebossManager",
			"CTalkManager", "CTalkManager/m_UITextMyTalk:CTextMaker", "CTalkManager/m_UITextBossTalk:CTextMaker", "CTalkManager/m_UITextPasserbyTalk:CTextMaker",
			"CTalkManager/m_ObjBlackGround:UnityEngine.UI.Image", "CTalkManager/m_ObjHoleGround:UnityEngine.UI.Image",
			"CTalkManager/m_ObjMYTalkBoard:UnityEngine.UI.Button", "CTalkManager/m_ObjBossTalkBOard:UnityEngine.UI.Button", "CTalkManager/m_ObjPasserbyBoard:UnityEngine.UI.Button",
			"CSnapShotButton" } },
	};

	static int Main(string[] args)
	{
		int nFrames = args.Length > 0 ? int.Parse(args[0]) : 3000;
		EngineHost.Trace = true;
		EngineHost.SceneLoading += CreateSceneObjects;
		EngineHost.LoadScene("Main");
		for (int i = 0; i < nFrames && !EngineHost.QuitRequested; i++)
		{
			EngineHost.Step();
			if (i % 30 == 29 && Application.loadedLevelName != "Main")
				Tap();
		}
		Console.WriteLine("[Player] stopped after " + Time.frameCount + " frames in scene " + Application.loadedLevelName);
		return 0;
	}

	// The new user's finger: the alert's lower button (to go on offline), else the start button.
	static void Tap()
	{
		KaKaoAlertMessage alert = UnityEngine.Object.FindObjectOfType<KaKaoAlertMessage>();
		if (alert != null && alert.gameObject.activeInHierarchy)
		{
			Console.WriteLine("[Player] tap: alert, lower button");
			alert.SendMessage("Click_DownButton");
			return;
		}
		foreach (CPlayButton button in UnityEngine.Object.FindObjectsOfType<CPlayButton>())
		{
			if (button.gameObject.activeInHierarchy)
			{
				Console.WriteLine("[Player] tap: start button");
				button.SendMessage("OnClick");
				return;
			}
		}
	}

	static void CreateSceneObjects(string strScene)
	{
		string[] arrNames;
		if (s_dicScenes.TryGetValue(strScene, out arrNames))
		{
			Dictionary<string, GameObject> dicMade = new Dictionary<string, GameObject>();
			foreach (string strObject in arrNames)
			{
				if (strObject.Contains("/"))
				{
					string[] arrPath = strObject.Split('/', ':');
					Transform parent = dicMade[arrPath[0]].transform;
					Transform found = parent.Find(arrPath[1]);
					if (found != null)
						found.gameObject.AddComponent(EngineHost.FindType(arrPath[2], typeof(Component)));
					else
						EngineHost.CreateSceneObject(arrPath[1], EngineHost.FindType(arrPath[2], typeof(Component))).transform.SetParent(parent, false);
					continue;
				}
				List<Type> listTypes = new List<Type>();
				foreach (string strType in strObject.Split('+'))
				{
					Type type = EngineHost.FindType(strType, typeof(Component));
					if (type == null)
						Console.WriteLine("[Player] not in the build: " + strType);
					else
						listTypes.Add(type);
				}
				string strName = strObject.Split('+')[0];
				GameObject go = EngineHost.CreateSceneObject(strName, listTypes.ToArray());
				dicMade[strName] = go;
				// The title's start button carries the play button's script.
				CTitleManager title = go.GetComponent<CTitleManager>();
				if (title != null)
					title.Offset_StartButton.gameObject.AddComponent<CPlayButton>();
			}
		}
		Console.WriteLine("[Player] scene loaded: " + strScene);
	}
}
