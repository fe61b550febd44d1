// Stand-in for the phone's services that ExternalInterfaceHandler talks to: ads, Google Play Games
// sign-in, leaderboard and achievements, the store's pages and billing. Each request is printed and
// kept in requests. A rewarded video counts as watched, sign-in succeeds, the rate page once opened
// reports rated, and billing answers unpaid unless a test sets isPaid.
using System;
using System.Collections.Generic;

public static class PhoneServices
{
    public static List<string> requests = new List<string>();
    public static bool isSignedIn, isRated;
    // Only a test's own call sets this.
    public static bool isPaid;

    static Dictionary<int, string> prices = new Dictionary<int, string> { { 1, "$1.99" } };

    static void Request(string request)
    {
        requests.Add(request);
        Console.WriteLine("[phone] " + request);
    }

    public static void ShowAds(string screen, int level)
    {
        Request("ads " + screen + " level " + level);
    }

    public static void ShowRewardedVideo(Action<bool> onFinished)
    {
        Request("rewarded video");
        onFinished(true);
    }

    public static void SignIn()
    {
        Request("sign in");
        isSignedIn = true;
    }

    public static void SignOut()
    {
        Request("sign out");
        isSignedIn = false;
    }

    // Leaderboard, achievements and the store's pages.
    public static void Open(string page)
    {
        Request("open " + page);
        if (page == "Rate")
            isRated = true;
    }

    public static void Purchase(int product, Action<bool> onResult)
    {
        Request("purchase " + product + (isPaid ? ": paid" : ": unpaid"));
        onResult(isPaid);
    }

    public static string GetPrice(int product)
    {
        return prices[product];
    }
}
