// Stand-in for Unity Ads: no network; an ad is ready and ends Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Set only by a test's own call.</summary>
        public static bool Ready = true;
        /// <summary>Set only by a test's own call.</summary>
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string placementId) { return Ready; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (Ready) showOptions.resultCallback?.Invoke(Result);
        }
    }
}
