// Stand-ins for the online services the game calls (ads, in-app billing): plain replacements that print what they are asked; the services are not rebuilt here.
using System;

namespace Services
{
    /// <summary>Stand-in for the ad network: every ad is "shown" at once and completes.</summary>
    public static class Ads
    {
        public static void ShowRewarded(Action onWatched)
        {
            Console.WriteLine("[ads] reward ad shown, watched to the end");
            onWatched?.Invoke();
        }

        public static void ShowInterstitial(Action onClosed)
        {
            Console.WriteLine("[ads] full-screen ad shown, closed");
            onClosed?.Invoke();
        }
    }

    /// <summary>Stand-in for the store's billing: with no store here nothing is paid, unless a test says otherwise.</summary>
    public static class Billing
    {
        static bool s_Paid;

        /// <summary>Stand-in's own, for tests only: makes later purchases answer paid (true) or not paid (false).</summary>
        public static void AnswerPaidForTests(bool paid) { s_Paid = paid; }

        public static void Purchase(string product, Action<bool> onResult)
        {
            Console.WriteLine("[billing] purchase " + product + (s_Paid ? ": paid" : ": not paid (no store here)"));
            onResult?.Invoke(s_Paid);
        }
    }
}
