// Stand-in for the ad network (UnityEngine.Advertisements): always ready, and each video is reported as
// watched to the end. No advert is fetched or shown and nothing is paid.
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
        public static bool IsReady(string placement) => true;

        public static void Show(string placement, ShowOptions options)
        {
            Console.WriteLine("Advert: video " + placement + " watched");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
