/*
 * Checks that popup managers fill their captions from the shared text table when they start. Each
 * test swaps in a built table and language setting on CTextMgr, and the finally block puts the old
 * ones back. The Restart popup takes its captions from child objects named by AddCaption. The
 * Offline popup's labels are looked up by their position in its mUI list.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The popups' Texts pieces: the captions their Start fills from the text table.
	public class PopupTextsTests
	{
		/// <summary>
		/// Makes a label object under parent, with a caption child named QDefine.strButtonText that
		/// holds the Text the popup fills.
		/// </summary>
		static Text AddCaption(Transform parent, string strLabel)
		{
			GameObject label = new GameObject(strLabel);
			label.transform.parent = parent;
			GameObject caption = new GameObject(QDefine.strButtonText);
			caption.transform.parent = label.transform;
			return caption.AddComponent<Text>();
		}

		[Fact]
		public void MergedPopupFillsItsCaptionsFromTheTextTable()
		{
			TestHost.Fresh();
			CTextMgr.TextTable oldTable = CTextMgr.Instance.mTextTableLoad;
			int nOldLng = CTextMgr.Instance.mLngType;
			try
			{
				CTextMgr.TextTable table = new CTextMgr.TextTable();
				// Makes 441 rows, 0 to 440, each reading "row" plus its index, so any row index up
				// to 440 exists.
				for (int i = 0; i <= 440; i++)
					table.itemlist.Add(new CTextMgr.TextItem { mData = new string[] { "row" + i } });
				table.itemlist[156].mData = new string[] { "Confirm", "확인" };
				table.itemlist[172].mData = new string[] { "Cancel", "" };
				CTextMgr.Instance.mTextTableLoad = table;
				// Selects the second column: row 156 gives "확인", while row 172's empty second
				// column falls back to "Cancel".
				CTextMgr.Instance.mLngType = 1;

				GameObject popup = new GameObject("PopupRestart");
				// Kept inactive while it is built, so the manager's Start runs only once the
				// captions exist.
				popup.SetActive(false);
				Text yes = AddCaption(popup.transform, QDefine.strLabel + (int)emCPopupRestartManagerLabel.Yes);
				Text no = AddCaption(popup.transform, QDefine.strLabel + (int)emCPopupRestartManagerLabel.No);
				popup.AddComponent<CPopupRestartManager>();
				popup.SetActive(true);
				EngineHost.Run(3);

				// The current language's column, or the first column where that one is empty.
				Assert.Equal("확인", yes.text);
				Assert.Equal("Cancel", no.text);

				// The offline popup's labels, by number in its list: the offline message goes to its own label.
				GameObject offline = new GameObject("PopupOffline");
				offline.SetActive(false);
				CPopupOfflineManager offlineManager = offline.AddComponent<CPopupOfflineManager>();
				// Adds Offline + 1 labels, so every index up to Offline is in mUI.
				for (int i = 0; i <= (int)emCPopupOfflineManagerLabel.Offline; i++)
					offlineManager.mUI.Add(new GameObject(QDefine.strLabel + i));
				AddCaption(offlineManager.mUI[(int)emCPopupOfflineManagerLabel.ItemText].transform, "Button_Connect");
				AddCaption(offlineManager.mUI[(int)emCPopupOfflineManagerLabel.Facebook].transform, "Button_Connect");
				Text offlineText = offlineManager.mUI[(int)emCPopupOfflineManagerLabel.Offline].AddComponent<Text>();
				offline.SetActive(true);
				EngineHost.Run(3);
				Assert.Equal("row" + (int)emCPopupOfflineManagerTextData.Offline, offlineText.text);
			}
			finally
			{
				CTextMgr.Instance.mTextTableLoad = oldTable;
				CTextMgr.Instance.mLngType = nOldLng;
			}
		}
	}
}
