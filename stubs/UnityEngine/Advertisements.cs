// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: it shows no ad,
// an ad is ready unless a test says none is, and each ad shown reports that it was watched to the end.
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
        public static bool noAdReady;

        public static bool IsReady(string placementId)
        {
            return !noAdReady;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
