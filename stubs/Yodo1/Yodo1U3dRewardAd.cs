// Stand-in for the Yodo1 MAS rewarded-ad SDK: shows no ad and calls no network; start-up and a load succeed at once and a show pays out at once, unless a test makes the load or the show fail.
using System;

namespace Yodo1.MAS
{
    public class Yodo1U3dAdError
    {
        private readonly int code;
        private readonly string message;

        public Yodo1U3dAdError(int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public int GetCode()
        {
            return code;
        }

        public string GetMessage()
        {
            return message;
        }

        public override string ToString()
        {
            return "code: " + code + ", message: " + message;
        }
    }

    public class Yodo1U3dRewardAd
    {
        private static readonly Yodo1U3dRewardAd instance = new Yodo1U3dRewardAd();
        private bool loaded;

        /// <summary>Set only by tests: loads fail, or shows fail to open.</summary>
        public static bool FailLoad, FailOpen;

        public static event Action<Yodo1U3dRewardAd> OnAdLoadedEvent;
        public static event Action<Yodo1U3dRewardAd, Yodo1U3dAdError> OnAdLoadFailedEvent;
        public static event Action<Yodo1U3dRewardAd> OnAdOpenedEvent;
        public static event Action<Yodo1U3dRewardAd, Yodo1U3dAdError> OnAdOpenFailedEvent;
        public static event Action<Yodo1U3dRewardAd> OnAdEarnedEvent;
        public static event Action<Yodo1U3dRewardAd> OnAdClosedEvent;

        private Yodo1U3dRewardAd()
        {
        }

        public static Yodo1U3dRewardAd GetInstance()
        {
            return instance;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Loads at once and raises OnAdLoadedEvent.</summary>
        public void LoadAd()
        {
            if (FailLoad)
            {
                OnAdLoadFailedEvent?.Invoke(this, new Yodo1U3dAdError(-2, "No ad to load."));
                return;
            }
            loaded = true;
            OnAdLoadedEvent?.Invoke(this);
        }

        /// <summary>
        /// Raises opened, earned and closed, in that order, and leaves no ad loaded. Without a loaded
        /// ad, or when a test makes it fail, it raises OnAdOpenFailedEvent instead.
        /// </summary>
        public void ShowAd(string placement = null)
        {
            if (!loaded || FailOpen)
            {
                loaded = false;
                OnAdOpenFailedEvent?.Invoke(this, new Yodo1U3dAdError(-1, "No ad is loaded."));
                return;
            }
            loaded = false;
            OnAdOpenedEvent?.Invoke(this);
            OnAdEarnedEvent?.Invoke(this);
            OnAdClosedEvent?.Invoke(this);
        }

        /// <summary>For tests: no ad loaded, no failures, no handlers.</summary>
        public static void Reset()
        {
            instance.loaded = FailLoad = FailOpen = false;
            OnAdLoadedEvent = OnAdOpenedEvent = OnAdEarnedEvent = OnAdClosedEvent = null;
            OnAdLoadFailedEvent = OnAdOpenFailedEvent = null;
            Yodo1U3dMasCallback.Reset();
        }
    }

    public static class Yodo1U3dMas
    {
        /// <summary>Starts the SDK: succeeds at once and raises OnSdkInitializedEvent.</summary>
        public static void InitializeMasSdk() => Yodo1U3dMasCallback.Initialized();
    }

    public static class Yodo1U3dMasCallback
    {
        public static event Action<bool, Yodo1U3dAdError> OnSdkInitializedEvent;

        internal static void Initialized() => OnSdkInitializedEvent?.Invoke(true, null);

        internal static void Reset() => OnSdkInitializedEvent = null;
    }
}
