/*
 * Shows a full-screen scrolling log page with buttons for going back to the "Main" scene, sending
 * a sample game log, a Crash button and clearing the internal log. Update handles the Escape key
 * and touch drags. OnGUI rebuilds the layout on every GUI event. The two share scrollPosition:
 * touch drags change it in Update, and the next OnGUI pass draws with it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogController : MonoBehaviour
{
    Vector2 scrollPosition;
    Vector2 touchpos;


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Main");
        }

        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Moved)
            {
                // A drag is scaled by 3, so a 10-pixel vertical move shifts the scroll by 30
                // pixels.
                scrollPosition.y += touch.deltaPosition.y * 3;
            }
        }
    }
    void OnGUI()
    {
        // The returned position is stored back, so scrolling done inside the view and touch
        // scrolling both carry into the next frame.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width), GUILayout.Height(Screen.height));
        UIManager.Instance.Update();

        GUILayout.BeginVertical();
        {
            GUILayout.BeginHorizontal();
            UIManager.Instance.AutoBox("Log");
            GUILayout.EndHorizontal();
            GUILayout.Space(5);

            GUILayout.BeginHorizontal();
            if (UIManager.Instance.AutoButton("Back"))
            {
                Application.LoadLevel("Main");
            }
            GUILayout.EndHorizontal();

            GUILayout.Space(5);

            GUILayout.BeginHorizontal();
            if (UIManager.Instance.AutoButton("Send Game Log"))
            {
                Dictionary<string, object> logMap = new Dictionary<string, object>();
                logMap.Add("LEVEL", "4");
                logMap.Add("POINT", "100");
                logMap.Add("TIME", "19");
                // The level, point and time values are all passed as strings inside the map.
                NMLog.SendGameLog((int)EnumGameLogType.GAME_FINISH, (int)EnumActiveType.SINGLE, "500", logMap);
            }
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            {
                if (UIManager.Instance.AutoButton("Crash"))
                {
                    List<string> crashList = null;
                    crashList.Add("asdf");
                }
            }
            GUILayout.EndHorizontal();

            // The box alignment is shared skin state, so it is set to left only for the log rows
            // and set back to centered afterwards.
            GUI.skin.box.alignment = TextAnchor.MiddleLeft;
            GUILayout.BeginHorizontal();
            if (UIManager.Instance.AutoButton("Clear Internal Log"))
            {
                LogManager.Instance.DeleteAllInternalLog();
            }
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            {
                GUI.color = Color.black;
                // The label is drawn only when the log list exists.
                if (LogManager.Instance.GetInternalLogList() != null)
                    UIManager.Instance.AutoLabel(LogManager.Instance.GetInternalLogList());
            }
            GUILayout.EndHorizontal();
            GUI.skin.box.alignment = TextAnchor.MiddleCenter;

        }
        GUILayout.EndVertical();
        // The End calls close the Begin calls in reverse order, which GUILayout needs to match
        // groups.
        GUILayout.EndScrollView();
    }
}
