// Stand-in for the Tapjoy Unity SDK: an ad/offer-wall service, not rebuilt; Connect succeeds and a placement request succeeds with no content available.
using System;
using UnityEngine;
using TapjoyUnity.Internal.UnityCompat;

// Currency, purchase and reward events are the service's to raise; it never does here.
#pragma warning disable CS0067

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static bool IsConnected { get; private set; }

        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static event Action<string> OnGetCurrencyBalanceResponseFailure;
        public static event Action<string, int> OnEarnedCurrency;
        public static event Action<string, int> OnSpendCurrencyResponse;
        public static event Action<string> OnSpendCurrencyResponseFailure;
        public static event Action<string, int> OnAwardCurrencyResponse;
        public static event Action<string> OnAwardCurrencyResponseFailure;

        public static void Connect(string sdkKey)
        {
            IsConnected = true;
            Debug.Log("Tapjoy: connected (" + sdkKey + ")");
            if (OnConnectSuccess != null) OnConnectSuccess();
        }

        public static void ShowDefaultEarnedCurrencyAlert()
        {
            Debug.Log("Tapjoy: You've earned currency");
        }
    }

    public class TJActionRequest
    {
        // Resolves the request; nothing waits on it here.
        public void Completed()
        {
        }
    }

    public class TJPlacement
    {
        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;
        public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
        public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

        private readonly string name;

        private TJPlacement(string name)
        {
            this.name = name;
        }

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement(placementName);
        }

        public string GetName()
        {
            return name;
        }

        // The service never has content to offer here.
        public bool IsContentAvailable()
        {
            return false;
        }

        // The request succeeds when connected; content is then "ready" but none is available.
        public void RequestContent()
        {
            if (!Tapjoy.IsConnected)
            {
                if (OnRequestFailure != null) OnRequestFailure(this, "Tapjoy is not connected");
                return;
            }
            if (OnRequestSuccess != null) OnRequestSuccess(this);
            if (OnContentReady != null) OnContentReady(this);
        }

        // Shows only when content is available, then the player closes it.
        public void ShowContent()
        {
            if (!IsContentAvailable()) return;
            if (OnContentShow != null) OnContentShow(this);
            if (OnContentDismiss != null) OnContentDismiss(this);
        }
    }

    public abstract class TapjoyRuntimeCallbacks
    {
        public abstract string GetFyberUserId();
    }
}

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        // Would bind the Android SDK; there is none here.
        public static void Install()
        {
        }
    }

    // The hooks the game gives the SDK (TapjoyUnityInit), and the scene events it forwards.
    public static class UnityDependency
    {
        public static Func<int> sceneCount;
        public static Func<SceneCompat> GetActiveScene;
        public static Func<int, SceneCompat> GetSceneAt;
        public static Func<object, string> ToJson;

        public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene)
        {
            Debug.Log("Tapjoy: active scene " + newScene.name);
        }

        public static void OnSceneLoaded(SceneCompat scene, int mode)
        {
            Debug.Log("Tapjoy: scene loaded " + scene.name);
        }

        public static void OnSceneUnloaded(SceneCompat scene)
        {
            Debug.Log("Tapjoy: scene unloaded " + scene.name);
        }
    }
}

namespace TapjoyUnity.Internal.UnityCompat
{
    public class SceneCompat
    {
        public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
        {
            this.scene = scene;
            this.isValid = isValid;
            this.buildIndex = buildIndex;
            this.name = name;
            this.path = path;
        }

        public object scene { get; }
        public bool isValid { get; }
        public int buildIndex { get; }
        public string name { get; }
        public string path { get; }
    }
}
