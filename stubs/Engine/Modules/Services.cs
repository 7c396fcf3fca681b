// Stand-ins for Unity Ads (UnityEngine.Advertisements, the old static API) and legacy Unity
// Analytics (UnityEngine.Analytics): an ad is always ready and reports Finished when shown;
// analytics does nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId)
        {
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId)
        {
            Show(placementId, new ShowOptions());
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Ad shown: " + placementId);
            if (options.resultCallback != null) { options.resultCallback(ShowResult.Finished); }
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum Gender { Male, Female, Unknown }

    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
        }

        public static void SetUserBirthYear(int birthYear)
        {
        }

        public static void SetUserGender(Gender gender)
        {
        }
    }
}
