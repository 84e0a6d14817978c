using UnityEngine;

/// <summary>
/// Exit confirmation for the snapshot scene. It localizes its description and both buttons each
/// time it is shown, and on confirm asks the snapshot scene manager to leave the scene. Either
/// choice hides the object.
/// </summary>
public class CPopupSnapShotExitConfirm : MonoBehaviour {
    
    [SerializeField]
    UILabel _description;
    
    [SerializeField]
    UILabelShadow _confirmButton;

    [SerializeField]
    UILabelShadow _cancelButton;
    
    public void Start()
    {
        CLocalizeManager.LocalizeLabel(_description, "ID_PopupSnapShot_ExitConfirm");

        CLocalizeManager.LocalizeLabelShadow(_confirmButton, "ID_Exit_Confirm");
        CLocalizeManager.LocalizeLabelShadow(_cancelButton, "ID_Exit_Cancel");
    }

    public void OnEnable()
    {
        // On first activation OnEnable runs before Start, so labels are localized twice; after
        // that, only this call runs on each reactivation.
        Start();
    }
    
    public void OnConfirm()
    {
        SingletonNotCreate<CSnapShotSceneManager>
            .Instance.ExitSnapShotScene();

        // The object is hidden rather than destroyed, so it can be shown again, and OnEnable
        // localizes it afresh.
        gameObject.SetActive(false);
    }

    public void OnCancel()
    {
        gameObject.SetActive( false );
    }
}
