/*
 * Test screen for a single Naver profile request. OnGUI draws a title, a Back button and a Request
 * My Profile button; pressing that button calls NMNaver.RequestMyProfile with OnRequestMyProfile
 * as the callback. The callback records the NMResult in StatusManager.Instance.LastResult and, on
 * success, logs each profile field on its own line. Escape or Back returns to the Main scene.
 */
using UnityEngine;

public class NaverController : MonoBehaviour {
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Main");
        }
    }

    // Callback
    private void OnRequestMyProfile(NMResult result, NMNaverProfile naverProfile)
    {
        Debug.Log("[Callback] OnRequestMyProfile : " + result);

        // Recorded before the success check, so a failed request still replaces the previous
        // result.
        StatusManager.Instance.LastResult = result;
        if (result.IsSuccess())
        {
            Debug.Log("RequestMyProfile OK.");
            Debug.Log("Player ID : " + naverProfile.PlayerID);
            Debug.Log("Naver ID : " + naverProfile.NaverID);
            Debug.Log("Encrypt ID : " + naverProfile.EncryptID);
            Debug.Log("Email : " + naverProfile.Email);
            Debug.Log("Nickname : " + naverProfile.Nickname);
            Debug.Log("ProfileImageURL : " + naverProfile.ProfileImageURL);
            Debug.Log("gender : " + naverProfile.Gender);
        }
        else
        {
            Debug.Log("RequestMyProfile Failed.");
        }

    }

    void OnGUI()
    {
        UIManager.Instance.Update();

        GUILayout.BeginVertical();

        GUILayout.BeginHorizontal();
        GUILayout.Box("Naver");
        GUILayout.EndHorizontal();

        GUILayout.Space(5.0f);

        GUILayout.BeginHorizontal();
        if (UIManager.Instance.AutoButton("Back"))
        {
            Application.LoadLevel("Main");
        }
        GUILayout.EndHorizontal();

        GUILayout.Space(5.0f);

        GUILayout.BeginHorizontal();
        if (UIManager.Instance.AutoButton("Request My Profile"))
        {
            NMNaver.RequestMyProfile(OnRequestMyProfile);
        }
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
    }
}
