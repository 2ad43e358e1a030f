// Stand-in for the Chartboost ad SDK (ChartboostSDK): no ad is fetched; it caches one interstitial at
// a time and says when it shows it.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation
    {
        Default
    }

    public enum CBImpressionError
    {
        NoAdFound
    }

    /// <summary>The SDK's scene object: it reports didInitialize(true) when the scene starts.</summary>
    public class Chartboost : MonoBehaviour
    {
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        private static bool cached;

        static Chartboost()
        {
            Engine.sceneEnded += () =>
            {
                didInitialize = null;
                didFailToLoadInterstitial = null;
                didCacheInterstitial = null;
                cached = false;
            };
        }

        void Start()
        {
            if (didInitialize != null)
                didInitialize(true);
        }

        public static void cacheInterstitial(CBLocation _location)
        {
            cached = true;
            if (didCacheInterstitial != null)
                didCacheInterstitial(_location);
        }

        public static bool hasInterstitial(CBLocation _location)
        {
            return cached;
        }

        public static void showInterstitial(CBLocation _location)
        {
            Debug.Log("Chartboost shows an interstitial at " + _location);
            cached = false;
        }
    }
}
