/*
 * Test screen that opens and closes the scene named NMQuickMenuView. Show loads it additively over
 * the current scene. Hide reloads the QuickMenu scene with LoadLevel, which replaces every loaded
 * scene and so removes the additive one. Escape or Back returns to Main.
 */
using UnityEngine;

public class QuickMenuController : MonoBehaviour {

        void Start() {

        }

        void Update() {

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                 Application.LoadLevel("Main");
            }
        }

        private void OnShowQuickMenuView(NMUiViewState viewState)
        {
            // Logs each view state. A state other than the four tested below produces only this
            // callback line.
            Debug.Log("[Callback] OnShowQuickMenuView : " + viewState);

            if(viewState == NMUiViewState.OPENED)
            {
                Debug.Log("QuickMenuView is opened.");
            }
            else if(viewState == NMUiViewState.FAILED)
            {
                Debug.Log("QuickMenuView is failed.");
            }
            else if(viewState == NMUiViewState.CLOSED)
            {
                Debug.Log("QuickMenuView is closed.");
            }
            else if(viewState == NMUiViewState.REWARDED)
            {
                Debug.Log("Rewarded.");
            }
        }

        void OnGUI() {
                UIManager.Instance.Update();

                GUILayout.BeginVertical();

                GUILayout.BeginHorizontal();
                GUILayout.Box("QuickMenu Setting");
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                if (UIManager.Instance.AutoButton("Back")) {
                    Application.LoadLevel("Main");
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                if (UIManager.Instance.AutoButton("Show QuickMenu View"))
                {
                    // Each press loads another copy, because LoadLevelAdditive does not check
                    // whether the scene is already loaded.
                    Application.LoadLevelAdditive("NMQuickMenuView");
                }
                if (UIManager.Instance.AutoButton("Hide QuickMenu View"))
                {
                    // Reloading this screen's own scene is how the view is dismissed here, since a
                    // non-additive load unloads the additive scene as well.
                    Application.LoadLevel("QuickMenu");
                }
                GUILayout.EndHorizontal();

                GUILayout.EndVertical();
        }
}
