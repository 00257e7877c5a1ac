/*
 * Text element tied to a score, best score, coin count or special value, and placed on a canvas
 * the same way the simple image is. textTypeIndex selects the kind; ChangeTextType copies it into
 * thisTextType and sets a matching tag, so other code can find the text by tag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Simple_Text : Text {

	/// <summary>
	/// The member order matches textTypeIndex 0 to 3 in ChangeTextType.
	/// </summary>
	public enum TextType {SCORE, BEST, COINS, SPECIAL}

    [HideInInspector]
    public TextType thisTextType;

    [Header("Saving Values")]
    public string uniqueTextID; 

    [HideInInspector]
    public int textTypeIndex;

    [HideInInspector]
    public bool stateLoaded;

    /// <summary>
    /// Creates a canvas only when none exists, then parents this to a canvas.
    /// </summary>
    public void StartSettings()
    {
        if (!AnyCanvasInHierarchy())
        {
            CreateCanvas();
        }

        SetChildOfCanvas();
    }

    public bool AnyCanvasInHierarchy()
    {
        
		int count = 0;

		// Only active canvases count, so a canvas on an inactive object leads to a new one being
		// built.
		Canvas[] objectsInScene = GameObject.FindObjectsOfType (typeof(Canvas)) as Canvas[];
		foreach( Canvas inScene in objectsInScene )
		{
			count++;
		}

		if (count == 0)
		{
			return false;
		}

		return true;
	
    }

    private void CreateCanvas()
    {
        GameObject myCanvasGO = new GameObject("Canvas");
        myCanvasGO.AddComponent<Canvas>();
        myCanvasGO.AddComponent<CanvasScaler>();
        myCanvasGO.AddComponent<GraphicRaycaster>();
        ConfigureCanvas(myCanvasGO);

        CreateEventSystem();
    }

    private void CreateEventSystem()
    {
        GameObject myEventSystemGO = new GameObject("Event System");
        myEventSystemGO.AddComponent<EventSystem>();
        myEventSystemGO.AddComponent<StandaloneInputModule>();
    }

    private void ConfigureCanvas(GameObject go)
    {
        Canvas canvas = go.GetComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;

        CanvasScaler canvasScaler = go.GetComponent<CanvasScaler>();
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(1920, 1080);
    }

    private void SetChildOfCanvas()
    {
            // Uses whichever canvas FindObjectOfType returns; with none, the text stays
            // unparented.
            Canvas myCanvas = GameObject.FindObjectOfType(typeof(Canvas)) as Canvas;

            if (myCanvas != null)
            {
                
                transform.SetParent(myCanvas.transform);
                transform.localPosition = Vector2.zero;
                transform.localScale = Vector2.one;

            }
    }

    public void ChangeTextType()
    {
        // Index 0 gives SCORE with tag ScoreText and 3 gives SPECIAL with SpecialText; any other
        // index changes neither the type nor the tag. Each tag must be defined in the project's
        // tag list, or Unity rejects the assignment.
        switch(textTypeIndex)
        {
            case 0:
                thisTextType = TextType.SCORE;
                transform.tag = "ScoreText";
                break;

            case 1:
                thisTextType = TextType.BEST;
                transform.tag = "BestScoreText";
                break;

            case 2:
                thisTextType = TextType.COINS;
                transform.tag = "CoinsText";
                break;

            case 3:
                thisTextType = TextType.SPECIAL;
                transform.tag = "SpecialText";
                break;

            default:
                break;

        }
    }
	
}
