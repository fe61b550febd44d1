using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : WorldTest
{
    [Fact]
    public void StaticVariablesSaveThroughPlayerPrefsAndSumThemes()
    {
        // The first four asserts are the values these properties give before this test sets any of
        // them.
        Assert.Equal(1, StaticVariables.iSoundStatus);
        Assert.Equal("10000000", StaticVariables.strUnlockedThemeStatus);
        Assert.Equal(3, StaticVariables.iTotalTips);
        Assert.Equal(1, StaticVariables.iCurrentLevel);

        // Each setter is expected to write through to PlayerPrefs, so the raw keys read back the
        // new values.
        StaticVariables.iTotalCoins = 700;
        StaticVariables.iSoundStatus = 0;
        StaticVariables.strUnlockedThemeStatus = "11000000";
        StaticVariables.iCurrentLevel = 5;
        Assert.Equal(700, PlayerPrefs.GetInt("_TotalCoins"));
        Assert.Equal(0, StaticVariables.iSoundStatus);
        Assert.Equal("11000000", PlayerPrefs.GetString("SC_ThemeUnlocked"));
        Assert.Equal(5, StaticVariables.iCurrentLevel);

        // The game-wide totals sum per-theme keys. Levels are 30 + 40 = 70. Unlocked is 0 + 7 = 7,
        // since theme 1 has no unlocked key here. Completed is 4 + 2 = 6.
        PlayerPrefs.SetInt("str_LevelsInTheme1", 30);
        PlayerPrefs.SetInt("str_LevelsInTheme8", 40);
        PlayerPrefs.SetInt("str_UnlockedLevelsInTheme8", 7);
        PlayerPrefs.SetInt("str_CompletedLevelsInTheme1", 4);
        PlayerPrefs.SetInt("str_CompletedLevelsInTheme8", 2);
        Assert.Equal(70, StaticVariables.iTotalLevelsInGame);
        Assert.Equal(7, StaticVariables.iTotalUnlockedLevelsInGame);
        Assert.Equal(6, StaticVariables.iTotalCompletedLevelsInGame);
    }

    static AudioSource Music()
    {
        return SoundsHandler.Instance.GetComponent<AudioSource>();
    }

    [Fact]
    public void SoundsHandlerSwitchesTracksAndFadesThemUp()
    {
        MenuScene.Build();
        // 3.5 s is 210 frames, long enough for the menu track to reach full volume.
        EngineHost.Run(3.5f);
        Assert.Equal("MenuMusic", Music().clip.name);
        Assert.Equal(1f, Music().volume);

        // Asking again for the track that is already playing leaves its volume at 1.
        SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);
        Assert.Equal(1f, Music().volume);

        // A new track starts silent and fades up: it is about halfway after 1.5 s and at 1 once
        // 3.1 s have passed.
        SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);
        Assert.Equal("GameMusic", Music().clip.name);
        Assert.Equal(0f, Music().volume);
        EngineHost.Run(1.5f);
        Assert.InRange(Music().volume, 0.4f, 0.6f);
        EngineHost.Run(1.6f);
        Assert.Equal(1f, Music().volume);

        // NOSound is expected to stop the source, leaving isPlaying false.
        SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.NOSound);
        Assert.False(Music().isPlaying);
    }

    [Fact]
    public void SoundsHandlerPlaysEachEffectAtItsVolume()
    {
        MenuScene.Build();
        // The effects source is a private field, so it is read by reflection. Its oneShots log
        // records each clip with the volume the source had when it played, which pins each
        // effect's volume, such as Dot at 0.75 and ExtraHint at 0.5.
        AudioSource effects = (AudioSource)typeof(SoundsHandler).GetField("_EffectsSoundssource", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(SoundsHandler.Instance);
        foreach (eEffectSoundSource effect in new[] { eEffectSoundSource.Button, eEffectSoundSource.LevelComplete, eEffectSoundSource.Dot, eEffectSoundSource.Reset, eEffectSoundSource.Hint, eEffectSoundSource.ExtraHint })
            SoundsHandler.Instance.OnPlayEffect(effect);

        Assert.Equal(new[] { "Button 1", "LevelComplete 1", "Dot 0.75", "Reset 1", "Hint 1", "ExtraHint 0.5" }, effects.oneShots.Select(s => s.clip.name + " " + s.volume));
    }

    [Fact]
    public void SoundToggleFlipsTheSettingAndTheListener()
    {
        // Saved off, then turned on while the music's silent fade-up still runs.
        StaticVariables.iSoundStatus = 0;
        // Run(1.5f) leaves the fade partway. After the toggle and another 2 s the volume still
        // reaches 1, so the fade kept running while sound was off.
        MenuScene.Build();
        EngineHost.Run(1.5f);
        SoundsHandler.Instance.ChangeSoundState();
        Assert.Equal(1, StaticVariables.iSoundStatus);
        Assert.Equal(1f, AudioListener.volume);
        EngineHost.Run(2f);
        Assert.Equal(1f, Music().volume);

        // A second toggle returns the setting to off, and the listener volume follows it to 0.
        SoundsHandler.Instance.ChangeSoundState();
        Assert.Equal(0, StaticVariables.iSoundStatus);
        Assert.Equal(0f, AudioListener.volume);
    }

    /// <summary>
    /// Builds a bare page with a centre fade group and two objects to scale, the fields the
    /// animations read.
    /// </summary>
    static PopUpAnimationHandler NewPage()
    {
        PopUpAnimationHandler page = new GameObject("Page").AddComponent<PopUpAnimationHandler>();
        page.obj_CenterFade = new GameObject("Center").AddComponent<CanvasGroup>();
        page.ScaleObjs = new[] { new GameObject("A"), new GameObject("B") };
        return page;
    }

    [Fact]
    public void EntryAnimationPopsTheObjectsInThenSetsTheState()
    {
        PopUpAnimationHandler page = NewPage();
        // StartCoroutine runs the routine up to its first yield at once, so the objects are at
        // zero scale before any frame runs.
        page.StartCoroutine(page.EntryAnimation(eGameState.Settings, 0.25f));
        Assert.All(page.ScaleObjs, o => Assert.Equal(Vector3.zero, o.transform.localScale));

        // At 0.8 s the state is still None. By 1.3 s it is Settings, with the fade and the scales
        // complete.
        EngineHost.Run(0.8f);
        Assert.Equal(eGameState.None, StaticVariables.mGameState);
        EngineHost.Run(0.5f);
        Assert.Equal(eGameState.Settings, StaticVariables.mGameState);
        Assert.Equal(1f, page.obj_CenterFade.alpha);
        Assert.All(page.ScaleObjs, o => Assert.Equal(Vector3.one, o.transform.localScale));

        // Passing None as the target state leaves the existing state, Menu here, in place.
        StaticVariables.mGameState = eGameState.Menu;
        page.StartCoroutine(page.EntryAnimation(eGameState.None));
        EngineHost.Run(1.5f);
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
    }

    [Fact]
    public void ExitAnimationFadesAndTurnsThePageOff()
    {
        PopUpAnimationHandler page = NewPage();
        page.StartCoroutine(page.ExitAnimation());
        Assert.True(page.gameObject.activeSelf);
        // Two frames of 0.02 s are enough for the page to switch itself off, while the alpha is
        // still only partly faded.
        EngineHost.RunFrame(0.02f);
        EngineHost.RunFrame(0.02f);
        Assert.False(page.gameObject.activeSelf);
        Assert.True(page.obj_CenterFade.alpha < 1f);
    }

    [Fact]
    public void LinkLineFollowsThePointerFromTheStartNode()
    {
        NewUIHandler();
        StaticVariables.iShowNodeColor = 1;
        Screen.height = 960;
        LinkLineController line = new GameObject("Line").AddComponent<LinkLineController>();
        line.gameObject.AddComponent<Image>();
        line.obj_ImgRef = new GameObject("Pointer");
        GameObject node = new GameObject("Node");
        node.transform.position = new Vector3(100, 300, 5);
        RectTransform rect = line.GetComponent<RectTransform>();

        // The line follows the pointer only in GamePlay, with a node selected and a start node
        // set.
        StaticVariables.mGameState = eGameState.GamePlay;
        GameData.getInstance().isNodeSelected = true;
        line.UpdateLinkLineStartPoint(node);
        Input.mousePosition = new Vector3(400, 700, 0);
        Input.isMouseHeld = true;
        EngineHost.Run(0.1f);
        Assert.Equal(new Color(0, 1, 0), line.GetComponent<Image>().color);
        // From (100, 300) to the pointer at (400, 700) the offsets are 300 and 400, so the angle
        // is atan2(400, 300) ≈ 53.13°. The line sits at the node with z dropped to 0, and its size
        // is expected to be (200, 5).
        Assert.Equal(new Vector2(200f, 5f), rect.sizeDelta);
        Assert.Equal(53.13f, line.transform.eulerAngles.z, 2);
        Assert.Equal(new Vector3(100, 300, 0), line.transform.position);

        // With the pointer at y 100 or at y 900, the expected length is 0.
        Input.mousePosition = new Vector3(400, 100, 0);
        EngineHost.RunFrame(0.02f);
        Assert.Equal(new Vector2(0f, 5f), rect.sizeDelta);
        Input.mousePosition = new Vector3(400, 900, 0);
        EngineHost.RunFrame(0.02f);
        Assert.Equal(new Vector2(0f, 5f), rect.sizeDelta);

        // Releasing the pointer clears isTouched and collapses the line to (0, 12).
        Input.isMouseHeld = false;
        EngineHost.Run(0.1f);
        Assert.False(GameData.getInstance().isTouched);
        Assert.Equal(new Vector2(0f, 12f), rect.sizeDelta);
    }

    [Fact]
    public void LinkLineCollapsesOutsideGamePlayOrWithoutAStartNode()
    {
        NewUIHandler();
        LinkLineController line = new GameObject("Line").AddComponent<LinkLineController>();
        line.gameObject.AddComponent<Image>();
        line.obj_ImgRef = new GameObject("Pointer");
        RectTransform rect = line.GetComponent<RectTransform>();
        GameData.getInstance().isNodeSelected = true;
        line.UpdateLinkLineStartPoint(new GameObject("Node"));
        Input.mousePosition = new Vector3(400, 700, 0);
        Input.isMouseHeld = true;

        // Outside GamePlay the line stays collapsed even while the pointer is held.
        StaticVariables.mGameState = eGameState.Menu;
        EngineHost.Run(0.1f);
        Assert.Equal(new Vector2(0f, 12f), rect.sizeDelta);

        // After ResetNodes the line is expected to stay collapsed, with isTouched false.
        StaticVariables.mGameState = eGameState.GamePlay;
        line.ResetNodes();
        EngineHost.Run(0.1f);
        Assert.Equal(new Vector2(0f, 12f), rect.sizeDelta);
        Assert.False(GameData.getInstance().isTouched);
    }

    [Fact]
    public void RotationSpinsByItsDegreesASecond()
    {
        Rotation spinner = new GameObject("Spinner").AddComponent<Rotation>();
        spinner._rotation = new Vector3(0, 0, 90);
        // 60 frames of 1/60 s at 90 degrees a second add up to 90 on z, since Transform.Rotate
        // adds each step's angles.
        EngineHost.Run(1f);
        Assert.Equal(90f, spinner.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void RandomColorPickerTintsWithTheButtonColour()
    {
        NewUIHandler();
        StaticVariables.iShowNodeColor = 1;
        GameObject node = new GameObject("Node");
        node.AddComponent<Image>();
        node.AddComponent<RandomColorPicker>();
        // One frame runs Start. After it, the node's Image is expected to carry the colour at
        // index 1, (0, 1, 0).
        EngineHost.RunFrame(0.02f);
        Assert.Equal(new Color(0, 1, 0), node.GetComponent<Image>().color);
    }
}
