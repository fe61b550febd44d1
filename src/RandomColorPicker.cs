/*
 * At Start, tints the attached Image with UIHandler's button color at index iShowNodeColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomColorPicker : MonoBehaviour {

    public Color[] _colors;
	// Use this for initialization
	void Start () {
        GetComponent<Image>().color = UIHandler.Instance._ButtonColor[StaticVariables.iShowNodeColor];
	}
}
