// The start: does the engine's part for the menu scene "MenuSceneNew". It builds the scene with the
// game's own components, runs its frames and clicks the buttons named on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Creates the menu scene with every script in place and lets the host drive it through
/// MenuHandler, a line of input at a time, with a one-line summary after each step.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Builds the scene as the engine's loader does: each object's fields are filled before it is
    /// activated, so before its Awake. The pages start inactive.
    /// </summary>
    public static MenuHandler Build()
    {
        // Its Awake, which sets ExternalInterfaceHandler.Instance, runs on this SetActive, since
        // the object was created inactive.
        NewObject("ExternalInterface").AddComponent<ExternalInterfaceHandler>().gameObject.SetActive(true);

        // Blank named clips stand for the sound files.
        SoundsHandler sounds = NewObject("Sounds").AddComponent<SoundsHandler>();
        // AddComponent returns the first AudioSource, so it becomes _BGSoundsource; Describe later
        // finds the music source through GetComponent<AudioSource>(), which returns this same
        // first one.
        Fill(sounds, "_BGSoundsource", sounds.gameObject.AddComponent<AudioSource>());
        Fill(sounds, "_EffectsSoundssource", sounds.gameObject.AddComponent<AudioSource>());
        // Index 0 is MenuMusic and 1 is GameMusic, the order eBGSoundSource.Menu and GamePlay rely
        // on.
        sounds._BGSounds = new[] { Clip("MenuMusic"), Clip("GameMusic") };
        sounds._ButtonSound = Clip("Button");
        sounds._LCSound = Clip("LevelComplete");
        sounds._Dot = Clip("Dot");
        sounds._Reset = Clip("Reset");
        sounds._Hint = Clip("Hint");
        sounds._ExtraHint = Clip("ExtraHint");
        sounds.gameObject.SetActive(true);

        UIHandler ui = NewObject("UI").AddComponent<UIHandler>();
        ui._ButtonColor = new[] { new Color(1, 0.3f, 0.3f), new Color(0.3f, 1, 0.3f), new Color(0.3f, 0.3f, 1) };
        ui.gameObject.SetActive(true);

        // MenuHandler is activated last, so its Awake and OnEnable find every other handler awake
        // and all its own fields filled.
        MenuHandler menu = NewObject("MenuHandler").AddComponent<MenuHandler>();
        menu._img = new GameObject("Fade").AddComponent<Image>();
        menu.obj_Menu = Page("Menu", 3);
        menu.obj_Settings = Page("Settings", 3);
        menu.obj_LevelSelection = Page("LevelSelection", 2);
        // This popup has no PopUpAnimationHandler, unlike the pages.
        menu.obj_LevelSelection_PopUp = NewObject("LevelSelection_PopUp");
        menu.obj_ThemeSelection = Page("ThemeSelection", 2);
        menu.obj_UnlockTheme_PopUp = Page("UnlockTheme_PopUp", 2);
        // The page is inactive, so the handler's OnEnable, which runs SetLevelText, waits until
        // the page is shown; by then both arrays below are filled.
        ThemeSelectionHandler themes = menu.obj_ThemeSelection.AddComponent<ThemeSelectionHandler>();
        // Sized iTotalThemes, because SetLevelText indexes both arrays with i - 1 for i from 1 to
        // iTotalThemes.
        themes.txt_LevelCount = Enumerable.Range(1, StaticVariables.iTotalThemes).Select(i => new GameObject("Theme" + i).AddComponent<Text>()).ToArray();
        themes.obj_Lock = Enumerable.Range(1, StaticVariables.iTotalThemes).Select(i => new GameObject("Lock" + i)).ToArray();
        // SignIn and the sound labels start active and SignOut inactive; Describe reads only
        // SignIn and SoundOn to choose each label.
        menu.spr_SignIn = new GameObject("SignIn");
        menu.spr_SignOut = NewObject("SignOut");
        menu.txt_SoundOn = new GameObject("SoundOn");
        menu.txt_SoundOff = new GameObject("SoundOff");
        menu.btn_Rate = new GameObject("Rate");
        menu._UnlockAllLevelsCount = new GameObject("Price").AddComponent<Text>();
        menu.gameObject.SetActive(true);
        return menu;
    }

    /// <summary>
    /// A new GameObject starts active, so it is switched off before any script is added;
    /// AddComponent then delays Awake until SetActive(true).
    /// </summary>
    static GameObject NewObject(string name)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    // A page animated by MenuHandler: a centre group that fades and objects that pop in.
    static GameObject Page(string name, int scaleObjects)
    {
        GameObject page = NewObject(name);
        PopUpAnimationHandler animation = page.AddComponent<PopUpAnimationHandler>();
        animation.obj_CenterFade = new GameObject(name + "_Center").AddComponent<CanvasGroup>();
        // For example, Page("Menu", 3) makes Menu_Item1 to Menu_Item3.
        animation.ScaleObjs = Enumerable.Range(1, scaleObjects).Select(i => new GameObject(name + "_Item" + i)).ToArray();
        return page;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // Fills a private [SerializeField] field, as the engine's loader does.
    static void Fill(object script, string field, object value)
    {
        // A misspelt field name makes GetField return null and this line throw.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    /// <summary>
    /// One line of what the scene shows now.
    /// </summary>
    public static string Describe(MenuHandler menu)
    {
        // Active pages are listed in this array's order, not in the order they were opened.
        GameObject[] pages = { menu.obj_Menu, menu.obj_Settings, menu.obj_ThemeSelection, menu.obj_UnlockTheme_PopUp, menu.obj_LevelSelection, menu.obj_LevelSelection_PopUp };
        string line = "state " + StaticVariables.mGameState + " | pages " + string.Join(",", pages.Where(p => p.activeSelf).Select(p => p.name))
            + " | labels " + (menu.txt_SoundOn.activeSelf ? "SoundOn" : "SoundOff") + "," + (menu.spr_SignIn.activeSelf ? "SignIn" : "SignOut")
            + " | rate button " + (menu.btn_Rate.activeSelf ? "shown" : "hidden");
        if (menu.obj_UnlockTheme_PopUp.activeSelf)
            line += " | price " + menu._UnlockAllLevelsCount.text;
        if (menu.obj_ThemeSelection.activeSelf)
        {
            ThemeSelectionHandler themes = menu.obj_ThemeSelection.GetComponent<ThemeSelectionHandler>();
            // Each theme prints as, for example, " 1:3/10(locked)", with completed over total
            // levels from SetLevelText.
            line += " | themes" + string.Concat(Enumerable.Range(0, StaticVariables.iTotalThemes).Select(i => " " + (i + 1) + ":" + themes.txt_LevelCount[i].text + (themes.obj_Lock[i].activeSelf ? "(locked)" : "")));
        }
        AudioSource music = SoundsHandler.Instance.GetComponent<AudioSource>();
        // The volume prints with two decimals, so 0.5 gives "0.50"; "none" appears when the
        // background source is stopped.
        return line + " | music " + (music.isPlaying ? music.clip.name : "none") + " at " + music.volume.ToString("0.00", CultureInfo.InvariantCulture)
            + ", listener " + AudioListener.volume + " | coins " + StaticVariables.iTotalCoins;
    }
}

public static class Program
{
    public static void Main()
    {
        MenuHandler menu = MenuScene.Build();
        // Two seconds at 1/60 s a frame is 120 frames, time for Start, coroutines and tweens to
        // settle before the state is printed.
        EngineHost.Run(2f);
        Console.WriteLine(MenuScene.Describe(menu));

        string button;
        // Input ends when ReadLine returns null.
        while ((button = Console.ReadLine()) != null)
        {
            menu.OnButtonClick(button.Trim());
            EngineHost.Run(2f);
            // This project holds only the menu scene.
            if (SceneManager.loadedScene != null)
            {
                Console.WriteLine("Loaded scene " + SceneManager.loadedScene);
                return;
            }
            Console.WriteLine(MenuScene.Describe(menu));
        }
    }
}
