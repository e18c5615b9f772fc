// Stand-in for Unity Ads (UnityEngine.Advertisements): Initialize makes every placement ready unless
// StandInAds.NoFill; Show reports OnUnityAdsDidStart then OnUnityAdsDidFinish(Finished) a frame later.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        private const string DefaultPlacement = "video";
        private static readonly List<IUnityAdsListener> _listeners = new List<IUnityAdsListener>();
        private static bool _initialized;

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string gameId)
        {
            Console.WriteLine("UnityAds Initialize " + gameId);
            _initialized = true;
        }

        /// <summary>
        /// Listeners here only ever get OnUnityAdsDidStart and OnUnityAdsDidFinish. Unity Ads also
        /// calls OnUnityAdsReady and OnUnityAdsDidError on them.
        /// </summary>
        public static void AddListener(IUnityAdsListener listener)
        {
            _listeners.Add(listener);
        }

        public static bool IsReady()
        {
            return IsReady(DefaultPlacement);
        }

        public static bool IsReady(string placementId)
        {
            // The placement id is ignored, so one answer covers every placement, while Unity Ads
            // reports readiness for each placement.
            return _initialized && !StandInAds.NoFill;
        }

        public static void Show()
        {
            Show(DefaultPlacement);
        }

        public static void Show(string placementId)
        {
            if (!IsReady(placementId))
            {
                Console.WriteLine("UnityAds Show " + placementId + ": not ready");
                return;
            }
            Console.WriteLine("UnityAds Show " + placementId);
            StandInDriver.Later(0, () =>
            {
                foreach (IUnityAdsListener listener in _listeners.ToArray())
                {
                    listener.OnUnityAdsDidStart(placementId);
                    listener.OnUnityAdsDidFinish(placementId, ShowResult.Finished);
                }
            });
        }
    }
}
