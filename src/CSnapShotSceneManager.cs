/*
 * Runs the snapshot scene: it loads the selected character, handles sticker placement and editing,
 * and drives the screen buttons through a small input state machine. Start loads the bundle data,
 * makes KEVIN the default character, registers the character select controls and sets up the
 * sticker scroll tween. Button handlers call SetState, which first notifies m_OnStateChange, then
 * stores the state and starts the coroutine named "Cor" plus the state name to animate the
 * buttons. The order of stickers in _StickerList sets their draw depth, so the last one added or
 * selected is drawn on top. Character loading runs through MyInfo.CorSnapShot; success clones the
 * bundle and saves its version to the file list, and a connection failure falls back to KEVIN.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSnapShotSceneManager : SingletonNotCreate<CSnapShotSceneManager> {
    /// <summary>
    /// NULL is 0, so KEVIN, SYDNEY and ADIL are 1, 2 and 3. These are the same numbers
    /// ChangeCharacter receives and Start pushes as select control ids.
    /// </summary>
    public enum CHARACTER : byte {
        NULL = 0,
        KEVIN,
        SYDNEY,
        ADIL,
    }
    /// <summary>
    /// SetState starts a coroutine named "Cor" plus the ToString name, so each name it can produce
    /// must have a matching Cor method in this class.
    /// </summary>
    public enum INPUT_STATE : byte {
        INITIAL_STATE,
        NONE = INITIAL_STATE,   // same state; SetState uses INITIAL_STATE's name
        CHARACTER_SELECT,
        CHOSING_STICKER,
        EDITING_STICKER,
    }
    [SerializeField]
    private CHARACTER _currentCharacter;

    [SerializeField]
    private GameObject _objLogo;
    [SerializeField]
    private GameObject _objTopLeftLogoOffset;
    [SerializeField]
    private GameObject _objTopRightLogoOffset;
    [SerializeField]
    private GameObject _objBottomRightLogoOffset;
    [SerializeField]
    private GameObject _objBottomLeftLogoOffset;
    [SerializeField]
    private GameObject _objPopupPanel;

    [SerializeField]
    private UISelectController _characterSelectController;
    [SerializeField]
    private UITweener _stickerListPanel;

    public CSnapShotCameraController m_CameraController;

    [SerializeField]
    private CSnapShotStickerCategoryControl _stickerCategoryControl;

    [SerializeField]
    private CSnapShotStickerCategory _stickerWindow;

    [SerializeField]
    private CPopupSnapShotExitConfirm _exitConfirm;

    #region Character
    /// <summary>
    /// Controllers of spawned characters, created in Start. AddCharacterController keeps at most
    /// one per Index and does nothing while this is still null.
    /// </summary>
    List<CSnapShotCharacterController> _listCharacterControllers;
    public GameObject m_objStageOffset;

    [HideInInspector]
    private GameObject m_ObjPopupSnapShot;
    private GameObject m_ObjSnapShotCharacter;
    #endregion

    #region GUI
	[SerializeField]
	private UIButton _btnExitToWorldMap;
    [SerializeField]
    private UIButton _btnShare;
    [SerializeField]
    private UIButton _btnEditConfirm;
    [SerializeField]
    private UIButton _btnCameraToggle;
    [SerializeField]
    private UIButton _btnCharacterChange;
    [SerializeField]
    private UIButton _btnCapture;

    [SerializeField]
    private GameObject _EditConfirmOffset;

    [SerializeField]
    private GameObject _PrefabPopUpSnapShot;

    [SerializeField]
    private GameObject _PrefabStickerControl;
    [SerializeField]
    private GameObject _PrefabPostingReward;

    [SerializeField]
    private GameObject _LoadingImage;

    [SerializeField]
    private CSnapShotTutorial _snapshotTutorial;

    #endregion

    #region Sticker control
    List<CSnapShotStickerController> _StickerList;
    /// <summary>
    /// Depth of the bottom sticker: list position i draws at depth 20 + i.
    /// </summary>
    private int _StickerInitialDepth = 20;
    /// <summary>
    /// Used as the list's initial capacity and as the threshold that StickerCountReachedLimit
    /// reports.
    /// </summary>
    private int _stickerLimit = 60;
    /// <summary>
    /// Set by EditSticker and cleared by OnEditConfirmButton, RemoveSticker and DeleteSticker.
    /// </summary>
    private CSnapShotStickerController _currentEditingSticker;

    /// <summary>
    /// Start adds this if absent. Tween group 6 pops the sticker scroll out and group 12 drops it
    /// back.
    /// </summary>
    private UIPlayTween _scrollTween;
    #endregion

    #region state management in snapshot scene
    public delegate void StateChange(INPUT_STATE state);
    /// <summary>
    /// Invoked before _currentState is assigned, so a listener that reads CurrentState still sees
    /// the previous state.
    /// </summary>
    public StateChange m_OnStateChange;

    [SerializeField]
    private INPUT_STATE _currentState;
    #endregion

    public GameObject m_RootPopupCenterOffset;    

    public CSnapShotStickerController CurrentEditingSticker {
        get { return _currentEditingSticker; }
    }

    #region Interfaces for outer class

    /// <summary>
    /// True only when the sticker is the current one and the state is EDITING_STICKER. A stale
    /// _currentEditingSticker in another state returns false.
    /// </summary>
    public bool IsEditing(CSnapShotStickerController sticker) {
        return sticker == _currentEditingSticker && INPUT_STATE.EDITING_STICKER == _currentState;
    }

    public bool StickerCountReachedLimit {
        // Only valid after Start has created _StickerList. With 60 stickers, 60 <= 60 gives true.
        get { return _stickerLimit<= _StickerList.Count; }
    }    

    public bool ExitConfirmPopupIsOn {
        get { return _exitConfirm.gameObject.activeInHierarchy; }
    }

    public bool IsTutorialOn {
        get { return _snapshotTutorial.IsTutorialOn; }
    }

    public INPUT_STATE CurrentState {
        get { return _currentState; }
    }

    #endregion

    #region override default unity contents

    /// <summary>
    /// The list is created before CorCreateCharacter, because the character's controller is
    /// registered only into an existing list. m_nSnapShotIndex is set first because the loader
    /// reads it.
    /// </summary>
    public void Start() {
        COrientationManager.OnDeviceChangeEvent += OnDeviceRotate;

        SingletonNotCreate<CFileManger>.Instance.LoadSnapShotBundleData();

        if (null == _listCharacterControllers) {
            _listCharacterControllers = new List<CSnapShotCharacterController>();
        }
        _currentCharacter = CHARACTER.KEVIN;
        Singleton<MyInfo>.Instance.m_nSnapShotIndex = (byte)_currentCharacter;
        CorCreateCharacter();

        // get character controls for character selection
        UISelectActiveComponent[] selectP = _characterSelectController.GetComponentsInChildren<UISelectActiveComponent>();
        // Controls get ids 1..N, in child order, to match the CHARACTER values, so
        // ChangeCharacter's Select(index) highlights the right child only if the children follow
        // KEVIN, SYDNEY, ADIL.
        for (int nIndex = 0, nCount = selectP.Length; nIndex < nCount; ++nIndex) {
            _characterSelectController.PushControl(nIndex + 1, selectP[nIndex].gameObject);
        }
        _characterSelectController.FirstSelect();

        _StickerList = new List<CSnapShotStickerController>(_stickerLimit);

        CLocalizeManager.LocalizeLabelShadow(_btnEditConfirm.GetComponentInChildren<UILabelShadow>(), "ID_SnapShot_Apply");

        // Both stay disabled until CorCHOSING_STICKER or CorEDITING_STICKER turns them on.
        _btnEditConfirm.isEnabled = false;
        _btnShare.isEnabled = false;

        if (null == _scrollTween) {
            _scrollTween = gameObject.AddComponent<UIPlayTween>();
        }
        // Starts on group 6, the pop-out group that StickerScrollPopOut also uses.
        _scrollTween.tweenGroup = 6;
        _scrollTween.tweenTarget = gameObject;
        _scrollTween.includeChildren = true;
        _scrollTween.resetOnPlay = true;
        // When the INITIATE page finishes, OnTutorialPageFinish chains the CAPTURING page on the
        // capture button.
        RequestTutorial(SNAP_TUTO_PAGE.INITIATE, SNAP_TUTO_EXPRESSION.NO_TARGET, _btnCapture.gameObject, true);

        // Makes every orientation tween apply the current device rotation once at scene start.
        CTweenDeviceOrientation[] tdos = FindObjectsOfType<CTweenDeviceOrientation>();
        foreach (var td in tdos) {
            td.RotationUpdate();
        }
    }

    /// <summary>
    /// Acts only while the edit confirm offset is active. Landscape places it at (0,-47,0) and
    /// portrait at (-47,0,0); other orientations leave it where it is.
    /// </summary>
    private void OnDeviceRotate( emDeviceOrientation orientation ) {
        if (_EditConfirmOffset == null || !_EditConfirmOffset.activeInHierarchy)
            return;

        switch (orientation) {
            case emDeviceOrientation.LandscapeView:
                _EditConfirmOffset.transform.localPosition = CUtil.GetVector3(0, -47, 0);
                break;
            case emDeviceOrientation.PortraitView:
                _EditConfirmOffset.transform.localPosition = CUtil.GetVector3(-47, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Releases this manager's fields through CUtil.DestroyFields, then asks Unity to unload assets
    /// nothing references any more.
    /// </summary>
    protected override void OnDestroy() {
        CUtil.DestroyFields<CSnapShotSceneManager>(this);
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region interfaces
    /// <summary>
    /// Does nothing when no webcam manager exists. Otherwise it removes the notice and the
    /// character object before the webcam manager performs the exit.
    /// </summary>
    public void ExitSnapShotScene() {
        if (null == SingletonNotCreate<CSnapShotWebcamManager>.Instance) {
            return;
        }
        Singleton<CSnapShotNotice>.Instance.DestroyNotice();
        if (null != m_ObjSnapShotCharacter) {
            Destroy(m_ObjSnapShotCharacter.gameObject);
        }
        SingletonNotCreate<CSnapShotWebcamManager>.Instance.ExitSnapShot();
    }
    #endregion

    #region commands

    #region input command
    public void OnCharacterChangeButton() {
        SetState(INPUT_STATE.CHARACTER_SELECT);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
    }

    /// <summary>
    /// Reloads the character only when it differs from the current one. The state always returns to
    /// INITIAL_STATE.
    /// </summary>
    public void OnKevinButton() {
        if (_currentCharacter != CHARACTER.KEVIN) {
            ChangeCharacter(1);
        }
        SetState(INPUT_STATE.INITIAL_STATE);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
    }

    public void OnSydneyButton() {
        if (_currentCharacter != CHARACTER.SYDNEY) {
            ChangeCharacter(2);
        }
        SetState(INPUT_STATE.INITIAL_STATE);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
    }

    public void OnAdilButton() {
        if (_currentCharacter != CHARACTER.ADIL) {
            ChangeCharacter(3);
        }
        SetState(INPUT_STATE.INITIAL_STATE);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
    }

    /// <summary>
    /// The snapshot popup is closed before sticker choosing begins, and the tutorial then points at
    /// the share button.
    /// </summary>
    public void OnDecorateButton() {        
        ClosePopupSnapShot();
        SetState(INPUT_STATE.CHOSING_STICKER);
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        _snapshotTutorial.CallPage(SNAP_TUTO_PAGE.SHARE_IN_TOP_RIGHT, SNAP_TUTO_EXPRESSION.TARGET_ONLY, _btnShare.gameObject, false);
    }

    /// <summary>
    /// Closes the open scroll first, lets the category control react, then takes the picture.
    /// </summary>
    public void OnShareButton() {
        if (_stickerCategoryControl.m_bIsScrollOpened) {            
            StickerScrollFallBack();
        }
        _stickerCategoryControl.OnShareButton();
        OnCameraShutter();
    }

    public void OnCameraShutter() {
        // Character change stays off until a later INITIAL_STATE or CHARACTER_SELECT coroutine
        // turns it back on after its 0.3 s wait.
        _btnCharacterChange.enabled = false;
        SingletonNotCreate<CSnapShotWebcamManager>.Instance.OnPicture();
    }    

    /// <summary>
    /// Has no effect when nothing is being edited. Otherwise the sticker keeps its edit and the
    /// state returns to CHOSING_STICKER.
    /// </summary>
    public void OnEditConfirmButton() {
        if (null != _currentEditingSticker) {
            _currentEditingSticker.ConfirmEditing();
            _currentEditingSticker = null;
            SetState(INPUT_STATE.CHOSING_STICKER);
        }
    }

    /// <summary>
    /// While editing, the sticker is confirmed and the scroll opens. Otherwise, tapping the
    /// category already shown closes the scroll: with category 2 current, tapping 2 closes it and
    /// tapping 3 pops it out.
    /// </summary>
    public void OnStickerCategoryButton(int categoryIndex) {
        if (_currentState == INPUT_STATE.EDITING_STICKER) {
            OnEditConfirmButton();
            StickerScrollPopOut();
        } else if (categoryIndex == _stickerCategoryControl.m_iCurrentCategory) {            
            StickerScrollFallBack();
        } else {
            StickerScrollPopOut();
        }
    }

    /// <summary>
    /// SpawnSticker already puts the new sticker into EDITING_STICKER, so the scroll is closed
    /// afterwards.
    /// </summary>
    public void OnStickerButton(int category, int index) {        
        SpawnSticker(category, index);
        StickerScrollFallBack();
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
    }
    #endregion

    #region state management
    /// <summary>
    /// Listeners run first, then the field, then the coroutine; INITIAL_STATE starts
    /// "CorINITIAL_STATE". No earlier coroutine is stopped, so a quick second change can run while
    /// an earlier one is still waiting.
    /// </summary>
    void SetState(INPUT_STATE state) {
        if (null != m_OnStateChange) {
            m_OnStateChange(state);
        }
        _currentState = state;
        StartCoroutine("Cor" + state.ToString());
    }

    /// <summary>
    /// Clears any screenshot, shows the camera toggle, and hides edit confirm and share. Character
    /// scroll and change stay locked for 0.3 s while the sticker panel retracts.
    /// </summary>
    IEnumerator CorINITIAL_STATE() {
        if (SingletonNotCreate<CSnapShotWebcamManager>.Instance.IsScreenShotOn())
            SingletonNotCreate<CSnapShotWebcamManager>.Instance.ClearScreenShot();
        // Each button tween plays only when its isEnabled actually flips, so repeated entries into
        // this state do not replay the animations.
        if (!_btnCameraToggle.isEnabled) {
            _btnCameraToggle.GetComponent<UITweener>().PlayForward();
            _btnCameraToggle.isEnabled = true;
        }
        if (_btnEditConfirm.isEnabled) {
            _btnEditConfirm.GetComponent<UITweener>().PlayReverse();
            _btnEditConfirm.isEnabled= false;
        }
        if (_btnShare.isEnabled) {
            _btnShare.GetComponent<UITweener>().PlayReverse();
            _btnShare.isEnabled = false;
        }

        _characterSelectController.GetComponent<UIScrollView>().enabled = false;
        _btnCharacterChange.enabled = false;
        _stickerListPanel.PlayReverse();

        yield return new WaitForSeconds(0.3f);

        _characterSelectController.GetComponent<UIScrollView>().enabled = true;        
        _btnCharacterChange.enabled = true;

        yield return null;
    }

    /// <summary>
    /// Locks character scroll and change for 0.3 s, then unlocks them and retracts the sticker
    /// panel.
    /// </summary>
    IEnumerator CorCHARACTER_SELECT() {
        _characterSelectController.GetComponent<UIScrollView>().enabled = false;
        _btnCharacterChange.enabled = false;

        yield return new WaitForSeconds(0.3f);

        _characterSelectController.GetComponent<UIScrollView>().enabled = true;
        _btnCharacterChange.enabled = true;

        _stickerListPanel.PlayReverse();

        yield return null;
    }

    /// <summary>
    /// Hides the camera toggle and edit confirm, shows share, and opens the sticker panel with
    /// every category button enabled.
    /// </summary>
    IEnumerator CorCHOSING_STICKER() {
        if (_btnCameraToggle.isEnabled) {
            _btnCameraToggle.GetComponent<UITweener>().PlayReverse();
            _btnCameraToggle.isEnabled = false;
        }
        if (_btnEditConfirm.isEnabled) {
            _btnEditConfirm.GetComponent<UITweener>().PlayReverse();
            _btnEditConfirm.isEnabled = false;
        }
        if (!_btnShare.isEnabled) {
            _btnShare.isEnabled = true;
            _btnShare.GetComponent<UITweener>().PlayForward();
        }

        _stickerCategoryControl.EnableEveryButton(true);
        _stickerListPanel.PlayForward();

        yield return null;
    }

    /// <summary>
    /// Stickers are placed under LogoCam, so that camera is switched on. These tweens play without
    /// the isEnabled guards the other states use.
    /// </summary>
    IEnumerator CorEDITING_STICKER() {
        if (!SingletonNotCreate<CSnapShotWebcamManager>.Instance.LogoCam.enabled) {
            SingletonNotCreate<CSnapShotWebcamManager>.Instance.LogoCam.enabled = true;
        }
        _btnEditConfirm.isEnabled = true;
        _btnEditConfirm.GetComponent<UITweener>().PlayForward();

        _btnCameraToggle.isEnabled = false;
        _btnCameraToggle.GetComponent<UITweener>().PlayReverse();

        _btnShare.isEnabled = false;
        _btnShare.GetComponent<UITweener>().PlayReverse();
        yield return null;
    }
    #endregion

    #region scroll animation
    private void StickerScrollPopOut() {
        _scrollTween.tweenGroup = 6;
        _scrollTween.Play(true);        
    }

    private void StickerScrollFallBack() {
        _scrollTween.tweenGroup = 12;
        _scrollTween.Play(true);
    }
    #endregion

    /// <summary>
    /// Category 2 and index 5 give "stiker_2_5".
    /// </summary>
    public string GetStickerName(int category, int index) {
        var sb = CUtil.GetStringBuilder();
        return sb.Append("stiker_").Append(category).Append("_").Append(index).ToString();
    }

    #region sticker command
    /// <summary>
    /// The new instance goes under LogoCam's transform and is renamed with its category and index,
    /// for example suffix "_2_5".
    /// </summary>
    void SpawnSticker(int category, int index) {
        GameObject go = (GameObject)Object.Instantiate(_PrefabStickerControl);
        CUtil.TransformIdentity(SingletonNotCreate<CSnapShotWebcamManager>.Instance.LogoCam.transform, go.transform);
        var sb = CUtil.GetStringBuilder();
        sb.Append(go.name).Append("_").Append(category).Append("_").Append(index);
        go.name = sb.ToString();
        CSnapShotStickerController sticker = go.GetComponent<CSnapShotStickerController>();
        sticker.Init(category, index);
        AddToStickerList(sticker);
        // Counter-rotates by the current device Z angle so the sticker appears upright in the
        // current orientation.
        go.transform.Rotate(CUtil.GetVector3(0, 0, -COrientationManager.GetAngleZ()));
        EditSticker(sticker);
    }

    /// <summary>
    /// adds a new element to end of sticker list
    /// in order to keep new sticker on the top side of display
    /// </summary>
    void AddToStickerList(CSnapShotStickerController sticker) {
        // Duplicates are ignored. The new sticker gets 20 plus the count before it is added, so
        // the third sticker gets 22.
        if (!_StickerList.Contains(sticker)) {
            int depth = _StickerList.Count;            
            sticker.Depth = depth + _StickerInitialDepth;
            _StickerList.Add(sticker);
        }
    }
    /// <summary>
    /// This works only when choosing stickers with the scroll closed, and only on a sticker not
    /// already selected. The sticker is moved to the end of the list, so it comes on top. Then all
    /// depths are packed again from 20.
    /// </summary>
    public void OnSelectSticker(GameObject stickerObj) {
        CSnapShotStickerController sticker = stickerObj.GetComponent<CSnapShotStickerController>();
        if (!sticker._bIsSelected && _currentState == INPUT_STATE.CHOSING_STICKER
            && !_stickerCategoryControl.m_bIsScrollOpened) {
            if (_StickerList.Contains(sticker)) {
                _StickerList.Remove(sticker);
            }
            _StickerList.Add(sticker);
            // Repacks depths from 20: in [A,B,C], selecting A gives [B,C,A] at 20, 21 and 22.
            for (int i = 0, count = _StickerList.Count; i < count;++i) {
                _StickerList[i].Depth = i + _StickerInitialDepth;
            }
            EditSticker(sticker);
        }
    }
    /// <summary>
    /// The sticker is taken out of the list and its object is destroyed, and editing ends.
    /// </summary>
    public void RemoveSticker(GameObject stickerObjToRemove) {
        CSnapShotStickerController sticker = stickerObjToRemove.GetComponent<CSnapShotStickerController>();
        if (_StickerList.Contains(sticker)) {
            _StickerList.Remove(sticker);
        }
        Destroy(stickerObjToRemove);
        _currentEditingSticker = null;
        // Unlike DeleteSticker, this also returns the scene to CHOSING_STICKER.
        SetState(INPUT_STATE.CHOSING_STICKER);
    }
    /// <summary>
    /// Same removal as RemoveSticker, but it leaves the state unchanged, so ClearStickerList starts
    /// no state coroutine per sticker.
    /// </summary>
    void DeleteSticker(GameObject stickerObjToRemove) {
        CSnapShotStickerController sticker = stickerObjToRemove.GetComponent<CSnapShotStickerController>();
        if (_StickerList.Contains(sticker)) {
            _StickerList.Remove(sticker);
        }
        Destroy(stickerObjToRemove);
        _currentEditingSticker = null;
    }
    /// <summary>
    /// The current sticker is set before SetState, so listeners and IsEditing already see it.
    /// </summary>
    void EditSticker(CSnapShotStickerController sticker) {
        _currentEditingSticker = sticker;
        sticker.StartEditing();
        SetState(INPUT_STATE.EDITING_STICKER);
    }    

    void ClearStickerList() {
        // The count is read once, and element 0 is deleted each time because each delete shrinks
        // the list. Three stickers give three deletes of whatever is first.
        for (int i = 0, count = _StickerList.Count; i < count; i++) {
            DeleteSticker(_StickerList[0].gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Selects the highlight, unregisters and destroys the old character, then stores the index
    /// that CorCreateCharacter reads to load the new one.
    /// </summary>
    public void ChangeCharacter(int characterIndex) {
        _currentCharacter = (CHARACTER)characterIndex;
        _characterSelectController.Select(characterIndex);
        if (m_ObjSnapShotCharacter != null) {
            CSnapShotCharacterController rController = m_ObjSnapShotCharacter.GetComponent<CSnapShotCharacterController>();

            RemoveCharacterController(rController);

            DestroyCharacterObject();
        }

        Singleton<MyInfo>.Instance.m_nSnapShotIndex = characterIndex;
        CorCreateCharacter();
    }

    /// <summary>
    /// The index is captured before loading starts, so the callback works on the character it
    /// requested. Results other than 1 and 0 only hide the loading image.
    /// </summary>
    public void CorCreateCharacter() {
        _LoadingImage.SetActive(true);
        int index = Singleton<MyInfo>.Instance.m_nSnapShotIndex;
        StartCoroutine(Singleton<MyInfo>.Instance.CorSnapShot(index, (result) => {
            if (result == 1) {
                CreateCharacter();

                CFileManger.mcd_SnapshotBundle snapshotData = SingletonNotCreate<CFileManger>.Instance.FindSnapShotBundle(index);
                snapshotData.iSnapShotNumber = index;
                // The version array is indexed by character number, so index 2 stores the SYDNEY
                // bundle version.
                snapshotData.iBundleVer = Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion[index];
                SingletonNotCreate<CFileManger>.Instance.AddSnapShotBundle(snapshotData);
                CFileIOManager<CFileManger.mcd_SnapshotBundle> file = new CFileIOManager<CFileManger.mcd_SnapshotBundle>();
                // Saves the whole bundle list under "SnapShotBundleData".
                file.SaveFileList(SingletonNotCreate<CFileManger>.Instance.listSnapshotBundle, "SnapShotBundleData");
            }
            // just rollback to kevin character which is default.
            else if (result == 0) {
                Singleton<CSnapShotNotice>.Instance.OpenNoticeConnectionFailed();

                // This falls back to Kevin (1), unless Kevin himself failed. The loading image stays
                // up until the fallback's own result.
                if (index != (int)CHARACTER.KEVIN) {
                    ChangeCharacter(1);
                    return;
                }
            }
            _LoadingImage.SetActive(false);
        }));
    }

    public void CreateCharacter() {
        // Clones the loaded bundle for the current index. Each early return below leaves the
        // character out of _listCharacterControllers.
        m_ObjSnapShotCharacter = CUtil.Clone(Singleton<MyInfo>.Instance.GetSnapShotBundle(Singleton<MyInfo>.Instance.m_nSnapShotIndex));
        if (m_ObjSnapShotCharacter == null) {
            // error handling for creating character.
            return;
        }
        CSnapShotCharacterController controller = m_ObjSnapShotCharacter.GetComponent<CSnapShotCharacterController>();

        if (controller == null) {
            return;
        }
        if (m_objStageOffset == null) {
            // malfunction
            return;
        }

        // Parents the character under the stage offset. The Index is stamped so
        // AddCharacterController can replace an older controller with the same number.
        CUtil.TransformIdentity(m_objStageOffset.transform, m_ObjSnapShotCharacter.transform);
        controller.Index = Singleton<MyInfo>.Instance.m_nSnapShotIndex; 

        AddCharacterController(controller);
    }

    void DestroyCharacterObject() {
        if (m_ObjSnapShotCharacter != null) {
            Destroy(m_ObjSnapShotCharacter);
            m_ObjSnapShotCharacter = null;
        }
    }

    public void StartCharacterAnimations() {
        if (CRule.IsNullOrEmpty(_listCharacterControllers))
            return;
        foreach (CSnapShotCharacterController controller in _listCharacterControllers) {
            // Entries whose objects were destroyed compare equal to null in Unity and are skipped.
            if (controller == null) {
                continue;
            }
            controller.StartAnimation();
        }
    }

    public void StopCharacterAnimations() {
        if (CRule.IsNullOrEmpty(_listCharacterControllers))
            return;
        foreach (CSnapShotCharacterController controller in _listCharacterControllers) {
            if (controller == null) {
                continue;
            }
            controller.StopAnimation();
        }
    }

    public void AddCharacterController(CSnapShotCharacterController controller) {
        if (null == _listCharacterControllers) {
            return;
        }
        // if exist already. overwrite
        if (_listCharacterControllers.Exists(data => data.Index == controller.Index)) {
            _listCharacterControllers.RemoveAll(data => data.Index == controller.Index);
        }

        _listCharacterControllers.Add(controller);
    }

    public void RemoveCharacterController(CSnapShotCharacterController controller) {
        
        if (CRule.IsNullOrEmpty(_listCharacterControllers))
            return;

        _listCharacterControllers.Remove(controller);
    }

    public void ClearCharacterController() {
        if (CRule.IsNullOrEmpty(_listCharacterControllers))
            return;
        _listCharacterControllers.Clear();
    }

    /// <summary>
    /// Shows or hides every registered character object at once.
    /// </summary>
    public void SetVisibilityOfCharacterController(bool visible) {
        if (CRule.IsNullOrEmpty(_listCharacterControllers))
            return;
        foreach (CSnapShotCharacterController controller in _listCharacterControllers) {
            controller.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Creates the popup only once. Later calls keep the existing popup until Destroy_PopupSnapShot
    /// clears the reference.
    /// </summary>
    public void CallPopupSnapShot() {
        if (null == m_ObjPopupSnapShot) {
            m_ObjPopupSnapShot = CUtil.Clone(_PrefabPopUpSnapShot);
            if (m_ObjPopupSnapShot == null) {
                return;
            }
            CUtil.TransformIdentity(_objPopupPanel.transform, m_ObjPopupSnapShot.transform);
        }
    }

    public void Destroy_PopupSnapShot() {
        if (null != m_ObjPopupSnapShot) {
            Destroy(m_ObjPopupSnapShot);
            m_ObjPopupSnapShot = null;
        }
    }

    public void ClosePopupSnapShot() {        
        Destroy_PopupSnapShot();
    }
    
    public void PopupCanceled() {
        // Reloads the current character through ChangeCharacter, which destroys and recreates it,
        // before resetting state, stickers and camera.
        ChangeCharacter((byte)_currentCharacter);
        SetState(INPUT_STATE.INITIAL_STATE);
        Destroy_PopupSnapShot();
        ClearStickerList();
        SingletonNotCreate<CSnapShotWebcamManager>.Instance.RenewalCamera();
    }

    public void OnExitRequest() {
        // Only the sticker states ask for confirmation before leaving; any other state exits at
        // once.
        if (_currentState == INPUT_STATE.EDITING_STICKER || _currentState == INPUT_STATE.CHOSING_STICKER) {
            _exitConfirm.gameObject.SetActive(true);
        } else {
            ExitSnapShotScene();
        }
    }
    public void CancelExit() {
        _exitConfirm.OnCancel();
    }
    #endregion

    #region auxillary
    public bool IsShowPopup() {
        return m_ObjPopupSnapShot != null;
    }

    /// <summary>
    /// Each call clones a new reward popup under the popup panel and keeps no reference to it.
    /// </summary>
    public void CallRewardPopup() {
        GameObject goReward = CUtil.Clone(_PrefabPostingReward);
        CUtil.TransformIdentity(_objPopupPanel.transform, goReward.transform);
        CPopupSnapShotRewardManager manager = goReward.GetComponent<CPopupSnapShotRewardManager>();
        manager.InitPopup();
    }
    #endregion

    #region tutorials
    public void EnlistTutorialTarget(CSnapShotTutorialTarget target) {
        _snapshotTutorial.AddTarget(target);
    }

    public void RequestTutorial(SNAP_TUTO_PAGE page, SNAP_TUTO_EXPRESSION expression, GameObject TargetObject, bool fullScreenActive) {
        _snapshotTutorial.CallPage(page, expression, TargetObject, fullScreenActive);
    }

    public void OnTutorialPageFinish(SNAP_TUTO_PAGE page) {
        // Only the INITIATE page chains a next page; any other finished page does nothing here.
        if (page == SNAP_TUTO_PAGE.INITIATE) {
            _snapshotTutorial.CallPage(SNAP_TUTO_PAGE.CAPTURING, SNAP_TUTO_EXPRESSION.CLICK_SOME_BUTTON, _btnCapture.gameObject, false);
        }
    }
    #endregion

    public void RepositionLogo() {
        // Portrait uses top left, LandscapeLeft top right, PortraitUpsideDown bottom right and
        // LandscapeRight bottom left. Face up, face down and unknown leave the logo where it is.
        if(COrientationManager.CurDeviceOrientation == DeviceOrientation.Portrait) {
            CUtil.TransformIdentity(_objTopLeftLogoOffset.transform, _objLogo.transform);
        } else if(COrientationManager.CurDeviceOrientation == DeviceOrientation.LandscapeLeft) {
            CUtil.TransformIdentity(_objTopRightLogoOffset.transform, _objLogo.transform);
        } else if(COrientationManager.CurDeviceOrientation == DeviceOrientation.PortraitUpsideDown) {
            CUtil.TransformIdentity(_objBottomRightLogoOffset.transform, _objLogo.transform);
        } else if(COrientationManager.CurDeviceOrientation == DeviceOrientation.LandscapeRight) {
            CUtil.TransformIdentity(_objBottomLeftLogoOffset.transform, _objLogo.transform);
        }
    }
}
