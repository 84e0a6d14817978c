/*
 * Renders the attached camera once into an off-screen RenderTexture, copies the result into a
 * Texture2D, and can write that texture to disk as a PNG. Capture fills in a default folder and a
 * time-stamped name, then calls the other two methods.
 */
using System.IO;
using UnityEngine;

public class CCameraCapture : MonoBehaviour
{
    private int nScreenWidth = 1280;
    private int nScreenHeight = 720;

    void Awake()
    {
        nScreenWidth = Screen.width;
        nScreenHeight = Screen.height;
    }

    public void Capture(int screenWidth, int screenHeight, string filePath, string fileName)
    {
        nScreenWidth = screenWidth;
        nScreenHeight = screenHeight;

        // A path of zero or one characters falls back to the data folder with a trailing slash,
        // since the name is appended directly to the path.
        if (filePath.Length <= 1)
        {
            filePath = string.Format("{0}/", Application.dataPath);
        }

        if (fileName.Length <= 1)
        {
            fileName = string.Format("ScreenCaputre_{0}.png", System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        }

        SaveFileCaptureTexture(GetCaptureTexture2D(screenWidth, screenHeight), filePath, fileName);
    }

    public Texture2D GetCaptureTexture2D(int screenWidth, int screenHeight)
    {
        RenderTexture mRenderTexture = new RenderTexture(screenWidth, screenHeight, 30);
        GetComponent<Camera>().targetTexture = mRenderTexture;
        GetComponent<Camera>().Render();
        Texture2D mCaputreTexture = new Texture2D(screenWidth, screenHeight, TextureFormat.RGB24, false);
        // ReadPixels copies from RenderTexture.active, so the render target must be made active
        // first.
        RenderTexture.active = mRenderTexture;

        mCaputreTexture.ReadPixels(new Rect(0, 0, screenWidth, screenHeight), 0, 0);

        // Restoring the target and the active texture returns the camera to normal rendering
        // before the temporary texture is destroyed.
        GetComponent<Camera>().targetTexture = null;
        RenderTexture.active = null;
        Destroy(mRenderTexture);

        return mCaputreTexture;
    }

    private string MakeScreenShotFilePathToName(string filePath, string fileName)
    {
        return string.Format(filePath + fileName);
    }

    public void SaveFileCaptureTexture(Texture2D targetTex, string filePath, string fileName)
    {
        byte[] bytes = targetTex.EncodeToPNG();

        string path = MakeScreenShotFilePathToName(filePath, fileName);
        System.IO.File.WriteAllBytes(path, bytes);
    }
}
