// Ad service stand-in (not Unity Ads): no network. Initialize makes it ready, a banner is only
// logged, and a shown ad reports Finished at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId);
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }

        public static class Banner
        {
            public static void Show()
            {
                Show(null);
            }

            public static void Show(string placementId)
            {
                Debug.Log("Banner ad shown: " + placementId);
            }
        }
    }
}
