/*
 * Drives the menu scene from MenuScene.Build through MenuHandler.OnButtonClick, advancing engine
 * time after each click, and checks the results in StaticVariables, page visibility, PlayerPrefs
 * and the PhoneServices request log. Each test begins with Start, and most then click through
 * Click, which waits two seconds so any page transition or fade finishes before the asserts.
 * WorldTest's constructor resets the shared static state first, so a test may set StaticVariables
 * or PhoneServices flags before Start to choose how the menu opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The menu scene as the example builds it, clicked as its buttons click.
/// </summary>
public class MenuTests : WorldTest
{
    /// <summary>
    /// Set by Start; every test must call Start before Click or any field access.
    /// </summary>
    MenuHandler menu;

    void Start()
    {
        menu = MenuScene.Build();
        // Two seconds lets the opening fade run to its end, so the asserts see the settled page
        // rather than a mid-transition state.
        EngineHost.Run(2f);
    }

    void Click(string button)
    {
        menu.OnButtonClick(button);
        EngineHost.Run(2f);
    }

    [Fact]
    public void StartFadesInTheMenuWithItsMusic()
    {
        Start();
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
        Assert.True(menu.obj_Menu.activeSelf);
        // The overlay image ends fully transparent once the two-second fade-in has finished.
        Assert.Equal(0f, menu._img.color.a);
        Assert.Contains("ads Menu level 1", PhoneServices.requests);
        Assert.True(menu.txt_SoundOff.activeSelf);
        // A further 1.5 seconds brings the menu music up to full volume.
        EngineHost.Run(1.5f);
        AudioSource music = SoundsHandler.Instance.GetComponent<AudioSource>();
        Assert.Equal("MenuMusic", music.clip.name);
        Assert.Equal(1f, music.volume);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void StartKeepsSavedSoundOff()
    {
        // Set before Start so the menu reads sound as off when it builds, rather than toggling it
        // afterwards.
        StaticVariables.iSoundStatus = 0;
        Start();
        EngineHost.Run(1.5f);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0f, SoundsHandler.Instance.GetComponent<AudioSource>().volume);
        Assert.True(menu.txt_SoundOn.activeSelf);
    }

    [Fact]
    public void StartOpensTheThemePageWhenAskedOnce()
    {
        // The flag is consumed by Start: it opens the theme page and is reset to false, so it acts
        // only once.
        StaticVariables.isShowLevelsPage = true;
        Start();
        Assert.Equal(eGameState.ThemeSelection, StaticVariables.mGameState);
        Assert.True(menu.obj_ThemeSelection.activeSelf);
        Assert.False(menu.obj_Menu.activeSelf);
        Assert.False(StaticVariables.isShowLevelsPage);
        Assert.Contains("ads LevelSelection level 1", PhoneServices.requests);
    }

    [Fact]
    public void PlayOpensThemesAndBackReturns()
    {
        Start();
        Click("Play");
        Assert.Equal(eGameState.ThemeSelection, StaticVariables.mGameState);
        Assert.True(menu.obj_ThemeSelection.activeSelf);
        Assert.False(menu.obj_Menu.activeSelf);
        Click("Back");
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
        Assert.True(menu.obj_Menu.activeSelf);
        Assert.False(menu.obj_ThemeSelection.activeSelf);
    }

    [Fact]
    public void ClicksDuringAPageChangeOnlyPlayTheButtonSound()
    {
        Start();
        // These clicks bypass Click on purpose. Back arrives only 0.1 seconds into the Play
        // transition and must be ignored, leaving the theme page open.
        menu.OnButtonClick("Play");
        EngineHost.Run(0.1f);
        menu.OnButtonClick("Back");
        EngineHost.Run(2f);
        Assert.Equal(eGameState.ThemeSelection, StaticVariables.mGameState);
        Assert.True(menu.obj_ThemeSelection.activeSelf);
    }

    [Fact]
    public void UnlockedThemeOpensLevelsBackReturnsAndLevelsLoadTheGame()
    {
        Start();
        Click("Play");
        Click("1");
        Assert.Equal(eGameState.LevelSelection, StaticVariables.mGameState);
        Assert.True(menu.obj_LevelSelection.activeSelf);
        Assert.False(menu.obj_ThemeSelection.activeSelf);

        // Shown directly, so the test checks only that Close hides it.
        menu.obj_LevelSelection_PopUp.SetActive(true);
        Click("Close");
        Assert.False(menu.obj_LevelSelection_PopUp.activeSelf);

        Click("Back");
        Assert.Equal(eGameState.ThemeSelection, StaticVariables.mGameState);
        Assert.True(menu.obj_ThemeSelection.activeSelf);
        Assert.False(menu.obj_LevelSelection.activeSelf);

        Click("1");
        menu.OnButtonClick("Levels");
        // The scene load is delayed. Nothing is loaded at the moment of the click, and "Game"
        // appears only after 0.5 seconds.
        Assert.Null(SceneManager.loadedScene);
        EngineHost.Run(0.5f);
        Assert.Equal("Game", SceneManager.loadedScene);
    }

    [Fact]
    public void LockedThemeOpensTheUnlockPopUpWithThePrice()
    {
        Start();
        Click("Play");
        // Theme 3 counts as locked in a fresh world, so choosing it opens the unlock pop-up and
        // the game state stays on theme selection.
        Click("3");
        Assert.True(menu.obj_UnlockTheme_PopUp.activeSelf);
        Assert.Equal("$1.99", menu._UnlockAllLevelsCount.text);
        Assert.Equal(eGameState.ThemeSelection, StaticVariables.mGameState);
        Click("Close");
        Assert.False(menu.obj_UnlockTheme_PopUp.activeSelf);
        Assert.True(menu.obj_ThemeSelection.activeSelf);
    }

    [Fact]
    public void UnlockAllNeedsAPaidAnswer()
    {
        for (int i = 1; i <= StaticVariables.iTotalThemes; i++)
            PlayerPrefs.SetInt("str_LevelsInTheme" + i, 10 * i);
        Start();
        Click("Play");
        ThemeSelectionHandler themes = menu.obj_ThemeSelection.GetComponent<ThemeSelectionHandler>();
        Assert.Equal("0/80", themes.txt_LevelCount[7].text);
        Assert.True(themes.obj_Lock[7].activeSelf);
        Click("8");
        // Unpaid, the purchase leaves the status string with only the first theme unlocked and
        // keeps the pop-up open.
        Click("Buy");
        Assert.Equal("10000000", StaticVariables.strUnlockedThemeStatus);
        Assert.True(menu.obj_UnlockTheme_PopUp.activeSelf);

        // Once the purchase reports paid, every theme unlocks, theme 8's unlocked count is set to
        // its full 80, and the pop-up closes.
        PhoneServices.isPaid = true;
        Click("Buy");
        Assert.Equal("11111111", StaticVariables.strUnlockedThemeStatus);
        Assert.Equal(80, PlayerPrefs.GetInt("str_UnlockedLevelsInTheme8"));
        Assert.Equal(360, StaticVariables.iTotalUnlockedLevelsInGame);
        Assert.False(menu.obj_UnlockTheme_PopUp.activeSelf);
        Assert.False(themes.obj_Lock[7].activeSelf);
        Assert.Equal(eGameState.ThemeSelection, StaticVariables.mGameState);
    }

    [Fact]
    public void UnlockAllFromTheLevelPageKeepsThePage()
    {
        PhoneServices.isPaid = true;
        Start();
        Click("Play");
        Click("1");
        // Buying from the level page unlocks everything but stays on that page instead of
        // returning to theme selection.
        Click("UnlockLevels");
        Assert.Equal("11111111", StaticVariables.strUnlockedThemeStatus);
        Assert.True(menu.obj_LevelSelection.activeSelf);
        Assert.Equal(eGameState.LevelSelection, StaticVariables.mGameState);
    }

    [Fact]
    public void SoundButtonsToggleOnBothPages()
    {
        Start();
        Click("Sound");
        Assert.Equal(0, StaticVariables.iSoundStatus);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(menu.txt_SoundOn.activeSelf);
        Assert.False(menu.txt_SoundOff.activeSelf);
        // The Settings page has its own sound button, and it toggles the same iSoundStatus back to
        // 1.
        Click("Settings");
        Click("Sounds");
        Assert.Equal(1, StaticVariables.iSoundStatus);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(menu.txt_SoundOff.activeSelf);
    }

    [Fact]
    public void SettingsRefreshesSignInAndSignInSwapsTheSprites()
    {
        PhoneServices.isSignedIn = true;
        Start();
        Click("Settings");
        Assert.Equal(eGameState.Settings, StaticVariables.mGameState);
        Assert.True(menu.spr_SignOut.activeSelf);
        // SignIn toggles sign-in state: signed in, it signs out and shows the sign-in sprite; a
        // second click swaps back.
        Click("SignIn");
        Assert.False(PhoneServices.isSignedIn);
        Assert.True(menu.spr_SignIn.activeSelf);
        Assert.False(menu.spr_SignOut.activeSelf);
        Click("SignIn");
        Assert.True(menu.spr_SignOut.activeSelf);
        Click("Back");
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
        Assert.False(menu.obj_Settings.activeSelf);
    }

    [Fact]
    public void RateHidesTheRateButtonOnceRated()
    {
        Start();
        Click("Rate");
        Assert.True(PhoneServices.isRated);
        Assert.False(menu.btn_Rate.activeSelf);
    }

    [Fact]
    public void FreeCoinsVideoAddsFiveHundred()
    {
        Start();
        // The same 500-coin reward comes from both the menu button and the settings button, so the
        // total is 1000.
        Click("Free500");
        Click("Settings");
        Click("FreeCoins");
        Assert.Equal(1000, StaticVariables.iTotalCoins);
    }

    [Fact]
    public void ServiceButtonsReachThePhone()
    {
        Start();
        Click("LB");
        Click("Ach");
        Click("MoreGames");
        Click("FreeGift");
        Click("Settings");
        Click("Promo");
        // Index 0 holds the "ads Menu level 1" request made by Start, so the five service requests
        // are read from index 1 onward.
        Assert.Equal(new[] { "open Leaderboard", "open Achievements", "open MoreGames", "open GiftBox", "open PromoCode" }, PhoneServices.requests.GetRange(1, 5));
    }
}
