/*
 * Runs the menu scene: main menu, settings, theme selection, level selection and an unlock popup.
 * OnButtonClick dispatches on both the button name and StaticVariables.mGameState. Each page
 * change sets the state to None, which makes later clicks fall through the switch. It then fades
 * the full-screen overlay, closes the old page and opens the new one with timed coroutines. The
 * new page's PopUpAnimationHandler sets the matching state only when its entry animation finishes,
 * which turns input back on. Purchase results arrive through OnInAppReturn, which writes the
 * unlocks to PlayerPrefs and refreshes the visible page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections;

public class MenuHandler : MonoBehaviour {
    
    public static MenuHandler Instance;
    bool isPopUpShown = false;

    /// <summary>
    /// Sign-in and sign-out sprites are swapped by the sign-in responses; the two sound labels are
    /// swapped by checkForSoundButtons.
    /// </summary>
    public GameObject spr_SignIn, spr_SignOut, txt_SoundOn, txt_SoundOff;
    [Header("PAGES :")]
    public GameObject obj_Menu;
    public GameObject obj_Settings, obj_Store, obj_LevelSelection, obj_LevelSelection_PopUp, obj_ThemeSelection, obj_UnlockTheme_PopUp;

    [Header("SOCIAL BUTTONS:")]
    public GameObject btn_Rate;

    public Text txt_ThemeContent, _UnlockAllLevelsCount;

    #region FADE
    [Header("FADE ::")]
    public Image _img;
    /// <summary>
    /// Current overlay alpha. It starts at 1 (fully covered), so the FadeOut in Awake reveals the
    /// scene over 0.25 s.
    /// </summary>
    float alphaVal = 1;
    #endregion

    void Awake()
    {
        Instance = this;
        // None blocks all buttons until the first page's entry animation sets a real state.
        StaticVariables.mGameState = eGameState.None;
        FadeOut();
        // The stored sound status (1 or 0) is used directly as the master volume.
        AudioListener.volume = StaticVariables.iSoundStatus;

    }

    void OnEnable()
    {
        if (Instance == null)
            Instance = this;
    }

    void OnDisable()
    {
        if (Instance) Instance = null;
    }
    // Use this for initialization
    void Start()
    {
        Input.multiTouchEnabled = false;
        checkForSoundButtons();

        // Another scene can set isShowLevelsPage to open the theme page directly. It is reset at
        // the end of Start, so later loads show the main menu.
        if (StaticVariables.isShowLevelsPage == true)
        {
            ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelSelection, StaticVariables.iCurrentLevel);
            StartCoroutine(ShowThemePage(0));
        }
        else
        {
            ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Menu, StaticVariables.iCurrentLevel);
            StartCoroutine(ShowMenuPage(0));
        }

        if (SoundsHandler.Instance)
            SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);

        StaticVariables.isShowLevelsPage = false;
    }

    #region BUTTON CALLS
    public void OnButtonClick(string _btnName)
    {
        Debug.Log("STATE : " + StaticVariables.mGameState+" :: "+_btnName);

        // The click sound plays before the state check, so clicks made during a transition still
        // make a sound even though they do nothing.
        if (SoundsHandler.Instance)
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);

        // Only these four states are handled; in None or any other state every button is ignored.
        switch (StaticVariables.mGameState)
        {
            //Menu Page
            case eGameState.Menu:
                if (_btnName == "Play")
                {
                    // Play timeline: the overlay covers over 0.25 s, the menu exits at 0.25 s,
                    // then the theme page opens and the overlay clears at 0.35 s. Invoke finds
                    // FadeOut by its name string.
                    StaticVariables.mGameState = eGameState.None;
                    FadeIn();
                    ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelSelection, StaticVariables.iCurrentLevel);
                    StartCoroutine(ShowThemePage(0.35f));
                    Invoke("FadeOut", 0.35f);
                    StartCoroutine(CloseMenuPage(0.25f));
                }
                else if (_btnName == "LB")
                {
                    ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowLeaderboard);
                }
                else if (_btnName == "Ach")
                {
                    ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowAchievement);
                }
                else if (_btnName == "Settings")
                {
                    // Settings switches without the overlay: the menu closes at 0.15 s and
                    // settings opens at 0.51 s.
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseMenuPage(0.15f));
                    StartCoroutine(ShowSettingsPage(0.51f));
                }
                else if (_btnName == "Store")
                {
                }
                else if (_btnName == "Free500" || _btnName == "FreeCoins")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "Rate")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate);
                    // Half a second after the rate call, the Rate button is hidden if the external
                    // handler now reports it done.
                    Invoke("SetSocialButtonVisibility", 0.5f);
                }
                else if (_btnName == "FreeGift")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.GiftBox);
                }
                else if (_btnName == "Sound")
                {
                    if (SoundsHandler.Instance)
                        SoundsHandler.Instance.ChangeSoundState();

                    // The label refresh waits 0.1 s after the toggle.
                    Invoke("checkForSoundButtons", 0.1f);
                }
                break;
            //ThemeSelection
            case eGameState.ThemeSelection:
                if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGameState.None;
                    FadeIn();
                    StartCoroutine(ShowMenuPage(0.35f));
                    Invoke("FadeOut", 0.35f);
                    StartCoroutine(CloseThemePage(0.25f));
                }
                else if (_btnName == "Buy")
                {
                    // OnInAppReturn is passed as the callback that applies the purchase.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInAppReturn);
                }
                else if (_btnName == "Close")
                {
                    StartCoroutine(CloseUnlockThemePage());
                }
                else if (_btnName.Length == 1)
                {
                    // Single-character button names are theme numbers. They must be digits from 1
                    // up to the length of strUnlockedThemeStatus.
                    int iTheme = int.Parse(_btnName);
                    StaticVariables.iSelectedTheme = iTheme;
                    // The theme's unlock flag is character iTheme-1 of the status string. With
                    // "10000000", theme 3 reads "0" and opens the unlock popup; with "11111111" it
                    // opens the level page.
                    if (StaticVariables.strUnlockedThemeStatus.Substring(iTheme - 1, 1) == "1")
                    {
                        StaticVariables.mGameState = eGameState.None;
                        FadeIn();
                        StartCoroutine(ShowLevelPage(0.35f));
                        Invoke("FadeOut", 0.45f);
                        StartCoroutine(CloseThemePage(0.25f));
                    }
                    else
                    {
                        // The state stays None while the popup opens; the popup's entry animation
                        // later restores ThemeSelection, so Buy and Close are handled in that
                        // case.
                        StaticVariables.mGameState = eGameState.None;
                        StartCoroutine(ShowUnlockThemePage(0.15f));
                    }
                }
                break;
            //SettingsPage
            case eGameState.Settings:
                if (_btnName == "Free500" || _btnName == "FreeCoins")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "SignIn")
                {
                    ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SignIn);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseSettingsPage(0.15f));
                    StartCoroutine(ShowMenuPage(0.51f));
                }
                else if (_btnName == "Promo")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode);
                }
                else if (_btnName == "FreeGift")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.GiftBox);
                }
                else if (_btnName == "Sounds")
                {
                    if (SoundsHandler.Instance)
                        SoundsHandler.Instance.ChangeSoundState();

                    Invoke("checkForSoundButtons", 0.1f);
                }
                break;
            case eGameState.LevelSelection:
                if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGameState.None;
                    FadeIn();
                    StartCoroutine(ShowThemePage(0.35f));
                    Invoke("FadeOut", 0.35f);
                    StartCoroutine(CloseLevelPage(0.25f));
                }
                else if (_btnName == "UnlockLevels")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInAppReturn);
                }
                else if (_btnName == "Levels")
                {
                    // Input is blocked, the overlay covers over 0.25 s, and the Game scene loads
                    // at 0.35 s.
                    StaticVariables.mGameState = eGameState.None;
                    FadeIn();
                    Invoke("OnPlayClick", 0.35f);
                }
                else if (_btnName == "Close")
                {
                    // The level popup is hidden at once, with no exit animation.
                    obj_LevelSelection_PopUp.SetActive(false);
                }
                break;
        }
        //EndFor Buttons
    }

    void BuyTheme()
    {
        // The state is restored before the popup closes so theme buttons work again, then the
        // theme page's texts are refreshed for the new unlocks.
        StaticVariables.mGameState = eGameState.ThemeSelection;
        StartCoroutine(CloseUnlockThemePage());
        obj_ThemeSelection.GetComponent<ThemeSelectionHandler>().SetLevelText();
    }

    void OnPlayClick()
    {
        SceneManager.LoadScene("Game");
    }

    //Event Called from External Source
    void OnInAppReturn(eBUTTON_CALL_STATE mState)
    {
        // Only UnlockAllLevels is acted on; other returned states are ignored.
        if (mState == eBUTTON_CALL_STATE.UnlockAllLevels)
        {
            // Copying the all-ones reference string marks every theme unlocked.
            StaticVariables.strUnlockedThemeStatus = StaticVariables.str_themeUnlockedREF;

            //Unlock All Levels in Each theme
            for (int i = 1; i <= StaticVariables.iTotalThemes; i++)
            {
                // Each theme's unlocked count is set to its total. For theme 2, the key
                // "str_UnlockedLevelsInTheme2" gets the value of "str_LevelsInTheme2", or 0 if
                // that total was never stored.
                PlayerPrefs.SetInt(StaticVariables.str_themeUnlockedLevelString + i, PlayerPrefs.GetInt(StaticVariables.str_themeTotalLevelString + i));
            }

            // The refresh depends on the page showing at return time; if the state is None,
            // mid-transition, the PlayerPrefs are updated but no page is refreshed.
            if (StaticVariables.mGameState == eGameState.ThemeSelection)
            {
                Invoke("BuyTheme", 0.05f);
            }
            else if (StaticVariables.mGameState == eGameState.LevelSelection)
            {                
                // Deactivating and then reactivating makes Unity call OnDisable and OnEnable on
                // the page's components, which is how the level page is redrawn here.
                obj_LevelSelection.SetActive(false);
                obj_LevelSelection.SetActive(true);
            }
        }
    }


    void checkForSoundButtons()
    {
        // Status 0 shows txt_SoundOn and any other value shows txt_SoundOff.
        if (StaticVariables.iSoundStatus == 0)
        {
            txt_SoundOff.SetActive(false);
            txt_SoundOn.SetActive(true);
        }
        else
        {
            txt_SoundOn.SetActive(false);
            txt_SoundOff.SetActive(true);
        }
    }
    #endregion

    public void OnSignedInResponse()
    {
        spr_SignIn.SetActive(false);
        spr_SignOut.SetActive(true);
    }

    public void OnSignedOutResponse()
    {
        spr_SignIn.SetActive(true);
        spr_SignOut.SetActive(false);
    }



    void CheckSignInState()
    {
        // The sprites follow whatever sign-in status the external handler reports at the moment
        // the settings page opens.
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.SignIn))
        {
            OnSignedInResponse();
        }
        else
        {
            OnSignedOutResponse();
        }
    }

    void SetSocialButtonVisibility()
    {
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.Rate))
            btn_Rate.SetActive(false);
    }

    #region OPEN AND CLOSE ANIMATIONS OF POPUP ETC
    /// <summary>
    /// Like each Show coroutine, this sets None again after its delay, activates the page, and
    /// starts an entry animation that sets the page's state about 0.25 s later plus the animation
    /// time.
    /// </summary>
    IEnumerator ShowMenuPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_Menu.SetActive(true);
        StartCoroutine(obj_Menu.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Menu, 0.25f));
        yield return new WaitForSeconds(1f);
    }

    IEnumerator CloseMenuPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        // The Close coroutines only start ExitAnimation, which deactivates the page.
        StartCoroutine(obj_Menu.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    IEnumerator ShowThemePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_ThemeSelection.SetActive(true);
        StartCoroutine(obj_ThemeSelection.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.ThemeSelection, 0.25f));
    }

    IEnumerator CloseThemePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_ThemeSelection.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    IEnumerator ShowUnlockThemePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        // The unlock price text comes from the external handler before the popup becomes visible.
        _UnlockAllLevelsCount.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(1);
        StaticVariables.mGameState = eGameState.None;
        obj_UnlockTheme_PopUp.SetActive(true);
        StartCoroutine(obj_UnlockTheme_PopUp.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.ThemeSelection, 0.25f));
    }

    IEnumerator CloseUnlockThemePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_UnlockTheme_PopUp.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    IEnumerator ShowLevelPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_LevelSelection.SetActive(true);
        StartCoroutine(obj_LevelSelection.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelSelection, 0.25f));
    }

    IEnumerator CloseLevelPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_LevelSelection.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    IEnumerator ShowSettingsPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_Settings.SetActive(true);
        CheckSignInState();
        checkForSoundButtons();
        // No delay is passed, so the settings animation uses the default of 0.
        StartCoroutine(obj_Settings.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Settings));
    }

    IEnumerator CloseSettingsPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Settings.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }
    #endregion



    #region Fade Scene

    public void FadeIn()
    {
        // Both fades tween from the current alphaVal, so a fade started mid-way continues from the
        // alpha already shown; each takes 0.25 s with linear easing.
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaVal, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.linear,
            "onupdate", "OnValueChange", "onupdatetarget", gameObject));
    }

    public void FadeOut()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaVal, "to", 0f, "time", 0.25f, "easetype", iTween.EaseType.linear,
            "onupdate", "OnValueChange", "onupdatetarget", gameObject));
    }

    public void OnValueChange(float valChange)
    {
        // iTween calls this by name on every update; storing the value keeps alphaVal correct for
        // the next fade's starting point.
        alphaVal = valChange;
        _img.color = new Color(_img.color.r, _img.color.g, _img.color.b, alphaVal);
    }

    #endregion
}
