using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    public static SDKManager Instance { get; private set; }

#if UNITY_ANDROID
    private const string SDKPACKAGENAME = "com.zenvovio.aucozsdk.model.service.SdkManager";
    private const string SDKPACKAGECALLBACK = "com.zenvovio.aucozsdk.model.service.ServiceUser$UserCallback";
#endif

    [HideInInspector]
    public bool isAvatarUpToDate;

    #region Unity Function
    private void Awake()
    {

        if (Instance == null)
        {
            Instance = this;
            HudManager.Log("Login begin");
            zenvovio_login();
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator zenvovio_login_waiting()
    {
        yield return new WaitForSeconds(1.0f);
        HudManager.Log("Login begin");
        zenvovio_login();
    }

    public void RefreshAvatar()
    {
        StartCoroutine(downloadAvatar());
    }

    IEnumerator downloadAvatar()
    {
        HudManager.Log("start download avatar");
        WWW www = new WWW(GameManager.Instance.gameSettings.Avatar);
        yield return www;
        Texture2D texture = www.texture;
        HudManager.Instance.UpdateAccountBox(texture, GameManager.Instance.gameSettings.Fullname);
        HudManager.Log("Download avatar done");
    }
    #endregion
#if UNITY_ANDROID
    class UserCallback : AndroidJavaProxy
    {
        public UserCallback() : base(SDKPACKAGECALLBACK) { }

        // onResult for JAVA UserCallback
        void onResult(AndroidJavaObject user)
        {
            HudManager.Log("Login done");
            GameManager.Instance.gameSettings.Avatar = user.Get<string>("avatar");
            GameManager.Instance.gameSettings.Fullname = user.Get<string>("fullname");
            SDKManager.Instance.RefreshAvatar();
        }

    }
#endif

    public void zenvovio_login(bool isForceDisplayLoginDialog = false)
    {
#if UNITY_ANDROID
        AndroidJavaObject serviceObject = new AndroidJavaObject(SDKPACKAGENAME);
        AndroidJavaObject serviceInstance = serviceObject.CallStatic<AndroidJavaObject>("getInstance");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        serviceInstance.Call("init", activity);
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            serviceInstance.Call("getUser", new UserCallback(), isForceDisplayLoginDialog);
        }));

#endif
    }

    public void zenvovio_logout()
    {
#if UNITY_ANDROID
        AndroidJavaObject serviceObject = new AndroidJavaObject(SDKPACKAGENAME);
        AndroidJavaObject serviceInstance = serviceObject.CallStatic<AndroidJavaObject>("getInstance");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        serviceInstance.Call("init", activity);
        serviceInstance.Call("signoutUser");
#endif
    }

    public string zenvovio_getAccessToken()
    {
#if UNITY_ANDROID
        AndroidJavaObject serviceObject = new AndroidJavaObject(SDKPACKAGENAME);
        AndroidJavaObject serviceInstance = serviceObject.CallStatic<AndroidJavaObject>("getInstance");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        serviceInstance.Call("init", activity);
        string accessToken = serviceInstance.Call<string>("getAccessToken");
#else
        string accessToken = "GUE_TEST_TOKEN";
#endif
        return accessToken;
    }
}
