using UnityEngine;
using System;

//Bridge from the game to the phone's services: ads, sign-in, leaderboard, store pages and billing
public class ExternalInterfaceHandler : MonoBehaviour {

    public static ExternalInterfaceHandler Instance;

    void Awake()
    {
        Instance = this;
        // Survives scene loads, like SoundsHandler.
        DontDestroyOnLoad(this);
    }

    public void OnAdsRelatedCalls(eADS_STATE mState, int iLevel)
    {
        PhoneServices.ShowAds(mState.ToString(), iLevel);
    }

    public void OnPGSRelatedCalls(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.ShowLeaderboard:
                PhoneServices.Open("Leaderboard");
                break;
            case eBUTTON_CALL_STATE.ShowAchievement:
                PhoneServices.Open("Achievements");
                break;
            case eBUTTON_CALL_STATE.SignIn:
                // The one button signs in when signed out and out when signed in.
                if (PhoneServices.isSignedIn)
                    PhoneServices.SignOut();
                else
                    PhoneServices.SignIn();

                if (PhoneServices.isSignedIn)
                    MenuHandler.Instance.OnSignedInResponse();
                else
                    MenuHandler.Instance.OnSignedOutResponse();
                break;
        }
    }

    public void OnExternalCallFromGame(eBUTTON_CALL_STATE mState, Action<eBUTTON_CALL_STATE> OnReturn = null)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.CoinVideoAds:
                PhoneServices.ShowRewardedVideo(isWatched =>
                {
                    if (isWatched)
                        StaticVariables.iTotalCoins += 500;
                });
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                // The game only hears back on a paid answer.
                PhoneServices.Purchase(1, isPaid =>
                {
                    if (isPaid && OnReturn != null)
                        OnReturn(mState);
                });
                break;
            default:
                // MoreGames, Rate, GiftBox and PromoCode open that page of the phone's services.
                PhoneServices.Open(mState.ToString());
                break;
        }
    }

    public bool getSocialButtonStatus(eBUTTON_CALL_STATE mState)
    {
        if (mState == eBUTTON_CALL_STATE.SignIn)
            return PhoneServices.isSignedIn;
        if (mState == eBUTTON_CALL_STATE.Rate)
            return PhoneServices.isRated;
        return false;
    }

    public string getStringForBuyButtons(int iProduct)
    {
        return PhoneServices.GetPrice(iProduct);
    }
}
