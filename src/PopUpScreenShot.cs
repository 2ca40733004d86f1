/*
 * Shows a captured image in a popup and lets the player save it to the device picture folder or
 * write it for sharing. ImgLoad must run before Save or Share, because TextureEncode reads the
 * texture that ImgLoad assigns; in zoom mode that texture is rotated into a new one before PNG
 * encoding. Start registers the popup with the popup manager, and End unregisters and destroys it.
 * Close also destroys the loaded texture, so the popup owns it once it is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class PopUpScreenShot : PopUp {
    [SerializeField]
    private UITexture img_SnapShot;

    [SerializeField]
    private GameObject Save;
    [SerializeField]
    private GameObject SaveCompleteNoti;

    /// <summary>
    /// Share reward badge; Start shows it when the game manager allows a share reward, and a Share
    /// tap hides it.
    /// </summary>
    public GameObject ShareRewardObj;

    private void Start()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.camera);

        // The panel falls back to the component on this object when none was assigned.
        if (null == MainPanel)
        {
            MainPanel = gameObject.GetComponent<UIPanel>();
        }

        MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);

        ShareRewardObj.SetActive(MonoSingleton<GameManager>.instance.CanShareReward());
        SaveCompleteNoti.SetActive(false);
    }      

    public void ImgLoad(Texture2D _texture)
    {
        // Height is fixed at 1024, while width follows the screen aspect on a 1280-high frame.
        // Example: a 720 x 1280 screen gives 1280 / 1280 * 720 = 720, times 0.8 = 576.
        int imgSize = 1024;
        int resizeWidth = (int)((1280f / Screen.height * Screen.width) * 0.8f);   //0.8f : what size you want (ratio)
        img_SnapShot.SetDimensions(resizeWidth, imgSize);
        img_SnapShot.mainTexture = _texture;
        img_SnapShot.gameObject.SetActive(true);
    }

    public void OnClick_Save()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        byte[] bytes = TextureEncode();

        // A timestamp down to the second gives each save a new name; two saves in the same second
        // share a name, and the older file is deleted first.
        string strTimeStamp = System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
        string strFilePath = string.Format("Screenshot_{0}.png", strTimeStamp);

        string path = "/mnt/sdcard/Pictures/KittyCatIsland/";
        if (Directory.Exists(path) == false) {
            Directory.CreateDirectory(path);
        }

        if (File.Exists(path + strFilePath) == true) {
            File.Delete(path + strFilePath);

        }

        File.WriteAllBytes(path + strFilePath, bytes);
        Debug.Log("ScreenShot : " + path + strFilePath);

        bytes = null;

        // Broadcasts a media scan intent for the saved file URI through the Android Java bridge,
        // so the picture shows up in the device gallery.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path + strFilePath);
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new object[2] { "android.intent.action.MEDIA_SCANNER_SCAN_FILE", uriObject });
        currentActivity.Call("sendBroadcast", intentObject);

        // The notice shows only if the write left a file in place.
        if (File.Exists(path + strFilePath) == true)
        {
            StartCoroutine(SaveCompleteNotification());
        }
    }

    private IEnumerator SaveCompleteNotification()
    {
        SaveCompleteNoti.SetActive(true);
        // The notice stays for the time manager's two second wait; if the popup is destroyed
        // first, the coroutine stops with it.
        yield return MonoSingleton<TimeManager>.instance.Wait2Sec;
        SaveCompleteNoti.SetActive(false);
    }

    public void OnClick_Share()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        byte[] bytes = TextureEncode();

        // The file name is fixed, so each share replaces the previous image.
        string strFilePath = "ImgShare.png";

        string path = Application.persistentDataPath + "/Snapshots/";
        if (Directory.Exists(path) == false)
        {
            Directory.CreateDirectory(path);
        }

        if (File.Exists(path + strFilePath) == true)
        {
            File.Delete(path + strFilePath);
        }

        File.WriteAllBytes(path + strFilePath, bytes);
        Debug.Log("ScreenShot : " + path + strFilePath);

        bytes = null;

        // Share is called only after the file has been written.
        MonoSingleton<GameManager>.instance.Share();

        ShareRewardObj.SetActive(false);
    }

    private byte[] TextureEncode()
    {
        // Default mode encodes the loaded texture as it is; any other mode builds a rotated copy.
        if (MonoSingleton<UIManager>.instance.Mode == UIMode.Default)
        {
            return ((Texture2D)img_SnapShot.mainTexture).EncodeToPNG();
        }//Zoom Mode
        else
        {
            int width = Screen.width;
            int height = Screen.height;

            // Width and height are swapped, so the copy is screen height wide and screen width
            // tall.
            Texture2D texture = new Texture2D(height, width, TextureFormat.RGB24, false);

            Texture2D Source = (Texture2D)img_SnapShot.mainTexture;

            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // Destination (j, i) takes source (i, height - 1 - j), a quarter turn. Example
                    // on a 1080 x 1920 screen: source (0, 1919) lands at (0, 0) and source (0, 0)
                    // at (1919, 0), so the source's left column becomes the copy's bottom row. The
                    // reads assume the source is at least screen size.
                    texture.SetPixel(j, i, Source.GetPixel(i, height - 1 - j));
                }
            }

            texture.Apply();

            // The rotated copy is made per call, so it is destroyed once encoded.
            byte[] bytes = texture.EncodeToPNG();
            Destroy(texture);
            return bytes;
        }
    }
    
    public void OnClick_Close()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        // Frees the texture handed to ImgLoad before the popup is removed.
        Destroy(img_SnapShot.mainTexture);
        End();
    }

    #region End Function
    private void End()
    {
        // Undoes the AddPopUp from Start before destroying the object.
        MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
        Destroy(gameObject);
    }
    #endregion
}
