// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is fetched; a rewarded
// video "plays" at once to the end, Finished, unless a test sets it to be skipped, fail or not ready.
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>A test's own settings; each new scene puts them back.</summary>
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        static Advertisement()
        {
            Engine.sceneEnded += () =>
            {
                ready = true;
                result = ShowResult.Finished;
            };
        }

        public static bool IsReady(string _placementId)
        {
            return ready;
        }

        public static void Show(string _placementId, ShowOptions _options)
        {
            Debug.Log("Advertisement plays " + _placementId + ": " + result);
            _options.resultCallback(result);
        }
    }
}
