// Stand-in for the sign-in SDK's Java side (com.zenvovio.aucozsdk.model.service.SdkManager and
// its user model) and Unity's Java activity: no sign-in service is reached. The account is the one
// configured on this machine in sdk-account.json beside the build; its avatar is a file URL.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace com.zenvovio.aucozsdk.model.service
{
    public class SdkManager
    {
        static readonly SdkManager instance = new SdkManager();
        string accessToken;

        public static SdkManager getInstance() { return instance; }

        public void init(object activity) { }

        /// <summary>Signs in (with the dialog when forced or signed out) and answers onResult.</summary>
        public void getUser(AndroidJavaProxy callback, bool forceDialog)
        {
            if (forceDialog || accessToken == null) Console.WriteLine("SDK: sign-in dialog shown");
            string folder = AppContext.BaseDirectory;
            JsonElement account = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "sdk-account.json"))).RootElement;
            User user = new User
            {
                fullname = account.GetProperty("fullname").GetString(),
                avatar = new Uri(Path.Combine(folder, account.GetProperty("avatar").GetString())).AbsoluteUri
            };
            accessToken = Guid.NewGuid().ToString("N");
            callback.Invoke("onResult", new object[] { user });
        }

        public void signoutUser() { accessToken = null; }

        public string getAccessToken() { return accessToken; }
    }
}

namespace com.zenvovio.aucozsdk.model
{
    public class User
    {
        public string fullname;
        public string avatar;
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static readonly UnityPlayer currentActivity = new UnityPlayer();

        public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }
    }
}
