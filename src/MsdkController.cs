/*
 * Drives a test screen for the QQ and WeChat social calls and three NMMSDK getters, drawn with
 * immediate-mode GUI. On each GUI pass, a button press starts a request through NMQQ or NMWeChat
 * and hands one of four private handlers in as the callback. Each handler stores the NMResult in
 * StatusManager.Instance.LastResult and, on success, writes the returned profile data to the Unity
 * log. The three string fields keep the last value fetched, so their boxes keep showing it across
 * passes. Escape, or the Back button, loads the Main scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MsdkController : MonoBehaviour {
        // Extra
        private string payToken = string.Empty;
        /// <summary>
        /// Same pattern as payToken, filled by the Get PfKey button.
        /// </summary>
        private string pfKey = string.Empty;
        /// <summary>
        /// Filled by Get Pf, which passes null to NMMSDK.GetPf.
        /// </summary>
        private string pf = string.Empty;

        /// <summary>
        /// Runs once per frame. GetKeyDown is true only on the frame Escape goes down, so one press
        /// triggers a single scene load. Unity also reports the Android back button as Escape, so
        /// the hardware back key leaves this screen too.
        /// </summary>
        void Update() {
                if (Input.GetKeyDown(KeyCode.Escape)) {
                        Application.LoadLevel("Main");
                }
        }

        // QQ
        private void OnRequestQQMyProfile(NMResult result, NMQQProfile profile)
        {
            // Completion handler for NMQQ.RequestMyProfile. Its log text matches the WeChat
            // handler's, so only the field list that follows tells the two apart.
            Debug.Log("[Callback] OnRequestMyProfile : " + result);

            // LastResult is written before the success check, so failures are recorded as well as
            // successes, and each reply overwrites the previous call's result.
            StatusManager.Instance.LastResult = result;
            if (result.IsSuccess())
            {
                Debug.Log("RequestMyProfile OK.");

                // Profile fields are read only on the success branch; the failure branch logs a
                // fixed message and touches no profile data.
                Debug.Log("Player ID : " + profile.PlayerID +
                          ", QQ ID : " + profile.QQID +
                          ", nickname : " + profile.Nickname +
                          ", profileImageURL : " + profile.ProfileImageURL +
                          ", profileThumbnailImageURL : " + profile.ProfileThumbnailImageURL +
                          ", province : " + profile.Province +
                          ", gender : " + profile.Gender +
                          ", city : " + profile.City +
                          ", gpsCity : " + profile.GpsCity +
                          ", distance : " + profile.Distance +
                          ", isFriend : " + profile.IsFriend +
                          ", timestamp : " + profile.Timestamp +
                          ", lang : " + profile.Lang +
                          ", country : " + profile.Counrty);
            }
            else
            {
                Debug.Log("RequestMyProfile Failed.");
            }
        }

        /// <summary>
        /// Handler for NMQQ.RequestFriends. It logs appFriendList and then nonAppFriendList in that
        /// order, each as a count line followed by one line per profile.
        /// </summary>
        private void OnRequestQQFriends(NMResult result, List<NMQQProfile> appFriendList, List<NMQQProfile> nonAppFriendList)
        {
            Debug.Log("[Callback] OnRequestFriends : " + result);

            StatusManager.Instance.LastResult = result;
            if (result.IsSuccess()) {
                Debug.Log("RequestFriends OK.");

                // An empty list logs a count of 0, and the loop below writes nothing for it.
                Debug.Log("appFriendsCount : " + appFriendList.Count);
                foreach (NMQQProfile profile in appFriendList)
                {
                    Debug.Log("Player ID : " + profile.PlayerID +
                              ", QQ ID : " + profile.QQID +
                              ", nickname : " + profile.Nickname +
                              ", profileImageURL : " + profile.ProfileImageURL +
                              ", profileThumbnailImageURL : " + profile.ProfileThumbnailImageURL +
                              ", province : " + profile.Province +
                              ", gender : " + profile.Gender +
                              ", city : " + profile.City +
                              ", gpsCity : " + profile.GpsCity +
                              ", distance : " + profile.Distance +
                              ", isFriend : " + profile.IsFriend +
                              ", timestamp : " + profile.Timestamp +
                              ", lang : " + profile.Lang +
                              ", country : " + profile.Counrty);
                }

                // The second list follows the same count-then-profiles pattern, so the count line
                // marks where the first list's entries end in the log.
                Debug.Log("nonAppFriendsCount : " + nonAppFriendList.Count);
                foreach (NMQQProfile profile in nonAppFriendList)
                {
                    Debug.Log("Player ID : " + profile.PlayerID +
                              ", QQ ID : " + profile.QQID +
                              ", nickname : " + profile.Nickname +
                              ", profileImageURL : " + profile.ProfileImageURL +
                              ", profileThumbnailImageURL : " + profile.ProfileThumbnailImageURL +
                              ", province : " + profile.Province +
                              ", gender : " + profile.Gender +
                              ", city : " + profile.City +
                              ", gpsCity : " + profile.GpsCity +
                              ", distance : " + profile.Distance +
                              ", isFriend : " + profile.IsFriend +
                              ", timestamp : " + profile.Timestamp +
                              ", lang : " + profile.Lang +
                              ", country : " + profile.Counrty);
                }
            } else {
                Debug.Log("RequestFriends Failed.");
            }
        }

        // WECHAT
        private void OnRequestWeChatMyProfile(NMResult result, NMWeChatProfile profile)
        {
            // Handler for NMWeChat.RequestMyProfile. It mirrors the QQ handler, except that the
            // profile is an NMWeChatProfile and carries WeChatID in place of QQID.
            Debug.Log("[Callback] OnRequestMyProfile : " + result);

            StatusManager.Instance.LastResult = result;
            if (result.IsSuccess())
            {
                Debug.Log("RequestMyProfile OK.");

                Debug.Log("Player ID : " + profile.PlayerID +
                          ", WeChat ID : " + profile.WeChatID +
                          ", nickname : " + profile.Nickname +
                          ", profileImageURL : " + profile.ProfileImageURL +
                          ", profileThumbnailImageURL : " + profile.ProfileThumbnailImageURL +
                          ", province : " + profile.Province +
                          ", gender : " + profile.Gender +
                          ", city : " + profile.City +
                          ", gpsCity : " + profile.GpsCity +
                          ", distance : " + profile.Distance +
                          ", isFriend : " + profile.IsFriend +
                          ", timestamp : " + profile.Timestamp +
                          ", lang : " + profile.Lang +
                          ", country : " + profile.Counrty);
            }
            else
            {
                Debug.Log("RequestMyProfile Failed.");
            }
        }

        /// <summary>
        /// Mirror of OnRequestQQFriends over NMWeChatProfile lists, with the same ordering: app
        /// list count and entries first, then the non-app list.
        /// </summary>
        private void OnRequestWeChatFriends(NMResult result, List<NMWeChatProfile> appFriendList, List<NMWeChatProfile> nonAppFriendList)
        {
            Debug.Log("[Callback] OnRequestFriends : " + result);

            StatusManager.Instance.LastResult = result;
            if (result.IsSuccess()) {
                Debug.Log("RequestFriends OK.");

                Debug.Log("appFriendsCount : " + appFriendList.Count);
                foreach (NMWeChatProfile profile in appFriendList)
                {
                    Debug.Log("Player ID : " + profile.PlayerID +
                              ", WeChat ID : " + profile.WeChatID +
                              ", nickname : " + profile.Nickname +
                              ", profileImageURL : " + profile.ProfileImageURL +
                              ", profileThumbnailImageURL : " + profile.ProfileThumbnailImageURL +
                              ", province : " + profile.Province +
                              ", gender : " + profile.Gender +
                              ", city : " + profile.City +
                              ", gpsCity : " + profile.GpsCity +
                              ", distance : " + profile.Distance +
                              ", isFriend : " + profile.IsFriend +
                              ", timestamp : " + profile.Timestamp +
                              ", lang : " + profile.Lang +
                              ", country : " + profile.Counrty);
                }

                Debug.Log("nonAppFriendsCount : " + nonAppFriendList.Count);
                foreach (NMWeChatProfile profile in nonAppFriendList)
                {
                    Debug.Log("Player ID : " + profile.PlayerID +
                              ", WeChat ID : " + profile.WeChatID +
                              ", nickname : " + profile.Nickname +
                              ", profileImageURL : " + profile.ProfileImageURL +
                              ", profileThumbnailImageURL : " + profile.ProfileThumbnailImageURL +
                              ", province : " + profile.Province +
                              ", gender : " + profile.Gender +
                              ", city : " + profile.City +
                              ", gpsCity : " + profile.GpsCity +
                              ", distance : " + profile.Distance +
                              ", isFriend : " + profile.IsFriend +
                              ", timestamp : " + profile.Timestamp +
                              ", lang : " + profile.Lang +
                              ", country : " + profile.Counrty);
                }
            } else {
                Debug.Log("RequestFriends Failed.");
            }
        }

        // GUI
        void OnGUI() {
                // OnGUI can run several times per frame, once per GUI event, so the whole layout
                // is rebuilt on each call. UIManager.Instance.Update is called first on every
                // pass, before any AutoButton is drawn.
                UIManager.Instance.Update();

                // The outer vertical group opened here is closed by the last EndVertical. Every
                // Begin below has a matching End; GUILayout needs that balance on each pass, or it
                // reports layout errors.
                GUILayout.BeginVertical();

                GUILayout.BeginHorizontal();
                GUILayout.Box("MSDK");
                GUILayout.EndHorizontal();

                GUILayout.Space(5.0f);

                GUILayout.BeginHorizontal();
                // The return value of AutoButton gates each action in this method. Back does the
                // same as Escape in Update.
                if (UIManager.Instance.AutoButton("Back")) {
                        Application.LoadLevel("Main");
                }
                GUILayout.EndHorizontal();

                GUILayout.Space(5.0f);

                // One horizontal row holding two vertical columns puts the QQ and WeChat buttons
                // side by side.
                GUILayout.BeginHorizontal();
                GUILayout.BeginVertical();
                GUILayout.Box("QQ");

                if (UIManager.Instance.AutoButton("Request My Profile")) {
                        // The method group becomes the callback. The result is not read here; it
                        // arrives through the handler, which logs it and sets LastResult.
                        NMQQ.RequestMyProfile(OnRequestQQMyProfile);
                }

                if (UIManager.Instance.AutoButton("Request Friends")) {
                        NMQQ.RequestFriends(OnRequestQQFriends);
                }
                GUILayout.EndVertical();

                GUILayout.BeginVertical();
                GUILayout.Box("WeChat");

                // Same labels as the QQ column. Which SDK is called depends only on the column the
                // button sits in.
                if (UIManager.Instance.AutoButton("Request My Profile")) {
                        NMWeChat.RequestMyProfile(OnRequestWeChatMyProfile);
                }

                if (UIManager.Instance.AutoButton("Request Friends")) {
                        NMWeChat.RequestFriends(OnRequestWeChatFriends);
                }
                GUILayout.EndVertical();
                GUILayout.EndHorizontal();

                // Extra
                GUILayout.BeginHorizontal();
                // The label is built from the stored field, so it shows the value from an earlier
                // press. The button below updates the field, and the new value is drawn on the
                // next GUI pass.
                GUILayout.Box("PayToken : " + payToken);
                if (UIManager.Instance.AutoButton("Get PayToken")) {
                    // GetPayToken returns its value directly rather than through a callback,
                    // unlike the profile requests above.
                    payToken = NMMSDK.GetPayToken();
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Box("PfKey : " + pfKey);
                if (UIManager.Instance.AutoButton("Get PfKey")) {
                    pfKey = NMMSDK.GetPfKey();
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Box("Pf : " + pf);
                if (UIManager.Instance.AutoButton("Get Pf")) {
                    // GetPf is called with null as its only argument, and whatever it returns is
                    // stored for display.
                    pf = NMMSDK.GetPf(null);
                }
                GUILayout.EndHorizontal();

                // Closes the outer vertical group opened at the top of OnGUI.
                GUILayout.EndVertical();
        }
}
