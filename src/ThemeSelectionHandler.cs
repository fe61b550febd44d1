using UnityEngine;
using UnityEngine.UI;

//On the theme page: each theme's level count and lock
public class ThemeSelectionHandler : MonoBehaviour {

    // One each for themes 1 to StaticVariables.iTotalThemes.
    public Text[] txt_LevelCount;
    public GameObject[] obj_Lock;

    void OnEnable()
    {
        SetLevelText();
    }

    public void SetLevelText()
    {
        for (int i = 1; i <= StaticVariables.iTotalThemes; i++)
        {
            txt_LevelCount[i - 1].text = PlayerPrefs.GetInt(StaticVariables.str_themeCompletedLevelString + i) + "/" + PlayerPrefs.GetInt(StaticVariables.str_themeTotalLevelString + i);
            // "0" in the unlock string keeps the theme locked.
            obj_Lock[i - 1].SetActive(StaticVariables.strUnlockedThemeStatus.Substring(i - 1, 1) == "0");
        }
    }
}
