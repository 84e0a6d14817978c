/*
 * Exercises the NMPush calls from buttons drawn in OnGUI. It can send a push to the current
 * player, read or set the push-use flag (globally or with notification ID 1), and schedule or
 * cancel a local notification. The remote calls report back through four private handlers, each of
 * which stores its NMResult in StatusManager.Instance.LastResult and logs the outcome. Scheduling
 * a local notification returns an ID directly; that ID is kept in localPushID so the cancel button
 * targets the last scheduled notification.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PushController : MonoBehaviour {
        private Vector2 scrollPosition;
        /// <summary>
        /// Holds the ID returned by the last SetLocalNotification. Before anything is scheduled it
        /// is 1, and cancelling does not reset it, so repeated cancels pass the same ID.
        /// </summary>
        private int localPushID = 1;

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("Main");
            }
        }

        // Callback
        private void OnSendPushNotification(NMResult result)
        {
            Debug.Log("[Callback] OnSendPushNotification : " + result);

            StatusManager.Instance.LastResult = result;
            if (result.IsSuccess())
            {
                Debug.Log("SendPushNotification OK.");
            }
            else
            {
                Debug.Log("SendPushNotification Failed.");
            }
        }

        private void OnGetUsePushNotification(NMResult result, bool use)
        {
            // The use flag is printed in the callback line even on failure, but only the success
            // branch reports it as the setting.
            Debug.Log("[Callback] OnGetUsePushNotification : " + result + ", use : " + (use ? "true" : "false"));

            StatusManager.Instance.LastResult = result;
            if (result.IsSuccess())
            {
                Debug.Log("GetUsePushNotification OK.");
                Debug.Log("Push Use : " + (use ? "true" : "false"));
            }
            else
            {
                Debug.Log("GetUsePushNotification Failed.");
            }
        }

        private void OnGetUsePushNotificationList(NMResult result, List<NMUsePush> usePushList)
        {
            // Concatenating usePushList logs the list's type name, not its items; the per-item
            // lines come from the loop on success.
            Debug.Log("[Callback] OnGetUsePushNotificationList : " + result + ", usePushList : " + usePushList);

            StatusManager.Instance.LastResult = result;
            if (result.IsSuccess())
            {
                Debug.Log("GetUsePushNotificationList OK.");
                // Each NMUsePush gives a NotificationID and its IsUse flag. An empty list logs
                // only the OK line.
                foreach (NMUsePush elem in usePushList)
                {
                    Debug.Log("Notification ID: " + elem.NotificationID);
                    Debug.Log("IsUse : " + elem.IsUse);
                }
            }
            else
            {
                Debug.Log("GetUsePushNotificationList Failed.");
            }
        }

        private void OnSetUsePushNotification(NMResult result)
        {
            Debug.Log("[Callback] OnSetUsePushNotification : " + result);

            StatusManager.Instance.LastResult = result;
            if (result.IsSuccess())
            {
                Debug.Log("SetUsePushNotification OK.");
            }
            else
            {
                Debug.Log("SetUsePushNotification Failed.");
            }
        }

        // GUI
        void OnGUI()
        {
                UIManager.Instance.Update();

                GUILayout.BeginVertical();

                GUILayout.BeginHorizontal();
                GUILayout.Box("Push");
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
                if (UIManager.Instance.AutoButton("Send Push Notification"))
                {
                    string message = "Hello, this is unity push test.";
                    List<string> playerIdList = new List<string>();
                    // The recipient list holds only the session's own player ID, so the push goes
                    // to the current player.
                    playerIdList.Add(NMSession.GetInstance().GetPlayerID());

                    NMPush.SendPushNotification(message, playerIdList, OnSendPushNotification);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.EndHorizontal();
                
                GUILayout.BeginHorizontal();
                if (UIManager.Instance.AutoButton("Send Push Notification : NotifiationID"))
                {
                    string message = "Hello, this is unity push test.";
                    List<string> playerIdList = new List<string>();
                    playerIdList.Add(NMSession.GetInstance().GetPlayerID());
                    int notificationId = 1;

                    // This overload adds notificationId, fixed at 1 here, between the message and
                    // the recipient list.
                    NMPush.SendPushNotification(message, notificationId, playerIdList, OnSendPushNotification);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                if (UIManager.Instance.AutoButton("Get Use Push Notification"))
                {
                    NMPush.GetUsePushNotification(OnGetUsePushNotification);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                if (UIManager.Instance.AutoButton("Get Use Push Notification List"))
                {
                    NMPush.GetUsePushNotificationList(OnGetUsePushNotificationList);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Box("Use Push Notification");
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                // Enable and Disable share one row and the same handler, so the log shows only the
                // result, not which button was pressed.
                if (UIManager.Instance.AutoButton("Enable"))
                {
                    NMPush.SetUsePushNotification(true, OnSetUsePushNotification);
                }
                if (UIManager.Instance.AutoButton("Disable"))
                {
                    NMPush.SetUsePushNotification(false, OnSetUsePushNotification);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Box("Use Push Notification : NotifiationID");
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                if (UIManager.Instance.AutoButton("Enable"))
                {
                    int notificationId = 1;
                    // Same as the row above, but the overload also passes notificationId 1.
                    NMPush.SetUsePushNotification(true, notificationId, OnSetUsePushNotification);
                }
                if (UIManager.Instance.AutoButton("Disable"))
                {
                    int notificationId = 1;
                    NMPush.SetUsePushNotification(false, notificationId, OnSetUsePushNotification);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                if (UIManager.Instance.AutoButton("Set Local Notification"))
                {
                    // The notification is set for 15 seconds after the press, with badge 1 and the
                    // sound file name as given. The extras dictionary is passed along with it.
                    int afterSecond = 15;
                    string message = "Local Notification Message.";
                    int badge = 1;
                    string sound = "sheep.mp3";
                    var extras = new Dictionary<string, object>();
                    // FFF writes up to three fraction digits and drops trailing zeros. For
                    // example, 12:30:45.120 becomes 12:30:45:12, and a zero fraction leaves a
                    // trailing colon, as in 12:30:45:.
                    string dateString = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:FFF");
                    extras.Add("date", dateString);
                    extras.Add("extras.1.key", "extras.1.value");
                    extras.Add("extras.2.key", "extras.2.value");
                    extras.Add("extras.3.key", "extras.3.value");
                    extras.Add("extras.4.key", "extras.4.value");

                    // The returned ID replaces localPushID, so after two schedules only the newer
                    // ID can be cancelled from this screen.
                    localPushID = NMPush.SetLocalNotification(afterSecond, message, badge, sound, extras);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                if (UIManager.Instance.AutoButton("Cancel Local Notification"))
                {
                    // Cancels whichever ID localPushID holds at the moment of the press.
                    NMPush.CancelLocalNotification(localPushID);
                }
                GUILayout.EndHorizontal();

                GUILayout.EndVertical();
        }
}
