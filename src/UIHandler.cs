using UnityEngine;

public class UIHandler : MonoBehaviour {

    public static UIHandler Instance;

    // Node and line colours, indexed by StaticVariables.iShowNodeColor.
    public Color[] _ButtonColor;

    void Awake()
    {
        Instance = this;
    }
}
