/*
 * Holds global state shared by all scenes. Plain static fields hold the session values: game
 * state, page flags, selected theme and node color index. The properties are backed by
 * PlayerPrefs; each get reads its key with a default and each set writes at once. Per-theme counts
 * use a key prefix plus the theme number from 1 to iTotalThemes, and the aggregate properties sum
 * those keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public static class StaticVariables
{
    /// <summary>
    /// MenuHandler and PopUpAnimationHandler use this as an input gate; while it is None the menu
    /// buttons do nothing.
    /// </summary>
    public static eGameState mGameState = eGameState.None;
    //Scene Names
    public static string str_SceneToLoad = "MenuSceneNew";
    #region PlayerPrefs Saving Keys

    //PlayerPrefs
    static string str_TotalCoins = "_TotalCoins";

    /// <summary>
    /// Changing any key string here makes the game read the default instead of the values already
    /// saved.
    /// </summary>
    static string str_UnlockedLevels = "_UnlockedLevel";//Only to show which level has been Unlocked or not
    static string str_SelectedLevel = "SC_CurrentSelectedLevel";
    static string str_SoundStatus = "SC_Sound";
    static string str_Vibration = "SC_VibrationState";

    static string str_themeUnlocked = "SC_ThemeUnlocked";
    #endregion

    public static int iTotalCoins
    {
        get
        {
            return PlayerPrefs.GetInt(str_TotalCoins, 0);
        }
        set
        {
            PlayerPrefs.SetInt(str_TotalCoins, value);
        }
    }

    public static int iVibration
    {
        get
        {
            return PlayerPrefs.GetInt(str_Vibration, 1);
        }
        set
        {
            PlayerPrefs.SetInt(str_Vibration, value);
        }
    }

    public static int iTotalTips
    {
        get 
        {
            // Defaults to 3 tips when nothing is saved; the key is a literal and must stay exactly
            // as written to keep saved counts.
            return PlayerPrefs.GetInt("TipAvaliable", 3);
        }
                
        set
        {
            PlayerPrefs.SetInt("TipAvaliable", value);
        }
    }
    public static eDEVICEQUALITY mDeviceQuality = eDEVICEQUALITY.Low;
    
    public static int iUnlockLevels
    {
        get 
        {
            return PlayerPrefs.GetInt(str_UnlockedLevels, 1);
        }
                
        set
        {
            PlayerPrefs.SetInt(str_UnlockedLevels, value);
        }
    }

    public static bool isShowLevelsPage = false;
    public static bool isShowRateSharePage = false;
    
    public static int iCurrentLevel //This value will be set from 1
    {
        get
        {
            // Defaults to level 1 when no level has been saved.
            return PlayerPrefs.GetInt(str_SelectedLevel, 1);
        }
                
        set
        {
            PlayerPrefs.SetInt(str_SelectedLevel, value);
        }
    }

    public static int iShowLevelsPopUP = 0;
    public static int iShowDiscountCount = 0;
    public static int isShowNoadsPopUp = 0;
    /// <summary>
    /// Index into UIHandler's button color palette, read at Start by the link line and
    /// RandomColorPicker; it must stay within that array.
    /// </summary>
    public static int iShowNodeColor = 0;

    public static int iSoundStatus//1->Sound ON, 0->Sound OFF
    {
        get
        {
            // Defaults to 1 (on). Volume code uses the value directly as a volume, so only 0 and 1
            // behave as intended.
            return PlayerPrefs.GetInt(str_SoundStatus, 1);
        }
                
        set
        {
            PlayerPrefs.SetInt(str_SoundStatus, value);
        }
    }

    public static int iSelectedTheme = 1;
    public static int iTotalThemes = 8;// INCLUDING DEF. theme 1
    /// <summary>
    /// One '1' per theme; its eight characters match iTotalThemes.
    /// </summary>
    public static string str_themeUnlockedREF = "11111111";
    public static string strUnlockedThemeStatus
    {
        get
        {
            // Character i-1 is theme i. The default unlocks only theme 1; "11000000" would mean
            // themes 1 and 2 are open.
            return PlayerPrefs.GetString(str_themeUnlocked, "10000000");
        }
        set
        {
            PlayerPrefs.SetString(str_themeUnlocked, value);
        }
    }

    #region Static Theme Variables
    /// <summary>
    /// Eight names, one per theme.
    /// </summary>
    public static string[] str_ThemeName = { "Casual", "Easy", "Medium", "Challenging", "Not-So-Easy", "Hard", "Insane", "Extreme" };
    /// <summary>
    /// Prefixes take the theme number appended, as in "str_LevelsInTheme3" for theme 3's level
    /// total.
    /// </summary>
    public static string str_themeTotalLevelString = "str_LevelsInTheme";
    public static string str_themeUnlockedLevelString = "str_UnlockedLevelsInTheme";
    public static string str_themeCompletedLevelString = "str_CompletedLevelsInTheme";

    public static List<int> _HintLevels = new List<int>()
    {
        8,20,28,38,50,58,68,80,88,98,110,118,128,140,148,158,170,178,188,200,208,218,230,238,246
    };

    public static int iTotalLevelsInGame
    {
        get
        {
            // Keys never written count as 0. Eight themes of 30 levels each give 240.
            int _Total = 0;
            for (int i = 1; i <= StaticVariables.iTotalThemes; i++)
            {
                _Total += PlayerPrefs.GetInt(str_themeTotalLevelString + i);
            }
            return (_Total);
        }
    }

    public static int iTotalCompletedLevelsInGame
    {
        get
        {
            // Same sum over each theme's completed-level count.
            int _Total = 0;
            for (int i = 1; i <= StaticVariables.iTotalThemes; i++)
            {
                _Total += PlayerPrefs.GetInt(str_themeCompletedLevelString + i);
            }
            return (_Total);
        }
    }

    public static int iTotalUnlockedLevelsInGame
    {
        get
        {
            // Same sum over each theme's unlocked-level count, which OnInAppReturn raises to the
            // totals after a purchase.
            int _Total = 0;
            for (int i = 1; i <= StaticVariables.iTotalThemes; i++)
            {
                _Total += PlayerPrefs.GetInt(str_themeUnlockedLevelString + i);
            }
            return (_Total);
        }
    }

    #endregion
}
