/*
 * Draws a line from a selected node to the pointer while the mouse or touch is held during
 * gameplay. UpdateLinkLineStartPoint sets the start node and moves the line onto it, and
 * ResetNodes clears it. Update checks the shared flags in GameData and the game state, and tracks
 * press and release through GameData.isTouched. On each held frame it calls UpdatePos, which
 * stretches the line's width to the scaled distance and turns it toward the pointer.
 */
using UnityEngine;
using UnityEngine.UI;

//Used for controlling the Link Line objects
public class LinkLineController : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDisable, so outside callers reach the active line controller
    /// through this field.
    /// </summary>
    public static LinkLineController Instance;
    /// <summary>
    /// Set in Start as 480 divided by the screen height. On a 960-pixel-tall screen it is 0.5,
    /// which halves each pixel distance before it becomes the line width.
    /// </summary>
    private float zoomFactor;
    private GameObject obj_StartNode;
    public GameObject obj_ImgRef;

    void Awake()
    {
        // Awake always takes the slot; OnEnable fills it again only when OnDisable has emptied it.
        Instance = this;
    }

    void OnEnable()
    {
        //Sets the instance of this script, used for external calls
        if (Instance == null)
            Instance = this;
    }

    void OnDisable()
    {
        if (Instance) Instance = null;
    }

    void Start()
    {
        // The color comes from UIHandler's palette at index iShowNodeColor, so UIHandler.Instance
        // must exist and the index must be in range by the time Start runs.
        GetComponent<Image>().color = UIHandler.Instance._ButtonColor[StaticVariables.iShowNodeColor];
        Debug.Log("Screen ::" + Screen.height);
        zoomFactor = 480f / Screen.height;
    }

    void Update()
    {
        // If no node is selected, there is no start node, or the game is not in play, the touch
        // flag is dropped and the line collapses to zero length every frame.
        if (GameData.getInstance().isNodeSelected == false || obj_StartNode == null || StaticVariables.mGameState != eGameState.GamePlay)
        {
            GameData.getInstance().isTouched = false;
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 12f);
            return;
        }
        if (GameData.getInstance().isTouched == false)
        {
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 12f);
        }
        // A press only sets the flag, so UpdatePos first runs on the frame after the press and
        // stops on the release frame.
        if (Input.GetMouseButtonDown(0))
        {
            GameData.getInstance().isTouched = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            GameData.getInstance().isTouched = false;
        }
        else if (GameData.getInstance().isTouched == true)
        {
            UpdatePos();
        }
        //EndFor TouchEvents
    }

    //Moves the Line to selected pos
    void UpdatePos()
    {
        // The reference image follows the pointer in screen coordinates and serves as the line's
        // end point.
        obj_ImgRef.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        // For a start at (100,100) and a pointer at (400,500), the distance is 500, times 0.8
        // gives 400, and with a zoomFactor of 0.5 the width is 200.
        float _magnitude = Vector3.Distance(new Vector3(obj_StartNode.transform.position.x, obj_StartNode.transform.position.y, 0), obj_ImgRef.transform.position) * 0.8f * zoomFactor;
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(_magnitude, 5f);
        
        // The line hides when the pointer is in the bottom sixth or top ninth of the screen. On a
        // 960-pixel screen that is below 160 or above 854, using integer division (960/9 = 106).
        // The rotation below still runs.
        if (Input.mousePosition.y < (Screen.height/6) || Input.mousePosition.y > (Screen.height - (Screen.height / 9)))
        {
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 5f);
            
        }

        // Atan2 of the start-to-pointer offset gives the angle from the +x axis in degrees. An
        // offset of (300,400) gives about 53.13.
        float angle = Mathf.Atan2(obj_ImgRef.transform.position.y - obj_StartNode.transform.position.y,  obj_ImgRef.transform.position.x - obj_StartNode.transform.position.x) * Mathf.Rad2Deg;
        transform.eulerAngles = new Vector3(0f, 0f, angle);
    }

    //Called when a node is touched
    public void UpdateLinkLineStartPoint(GameObject _selectedNode)
    {
        obj_StartNode = _selectedNode;
        transform.position = new Vector3(obj_StartNode.transform.position.x, obj_StartNode.transform.position.y, 0);
    }

    //Called on every level to reset the nodes and start node again
    public void ResetNodes()
    {
        // With no start node, the next Update collapses the line and clears isTouched.
        obj_StartNode = null;
    }
    //EndFor Class
}
