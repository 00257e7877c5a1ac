/*
 * Full-screen UI page built on Image and shown or hidden through its CanvasGroup. StartSettings
 * makes sure a canvas exists, creating one with an event system and a UI_Pages_Manager if none is
 * found, then parents the page to a canvas and stretches it to fill it. HideShowPage applies the
 * Hide flag, which the game scene manager sets to reveal the game-over page.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class UI_Page : Image {

    public bool Hide;

    public bool isGamePage;

    /// <summary>
    /// Overrides Image's Start without calling the base version; it only marks the material dirty
    /// and rebuilds the mesh.
    /// </summary>
    protected override void Start()
    {
        SetMaterialDirty();
        UpdateGeometry();
    }

    public void StartSettings()
    {
        if (!AnyCanvasInHierarchy())
        {
            CreateCanvas();
        }

        SetChildOfCanvas();
        ConfigureUIPage();
    }

    public void HideShowPage()
    {
        if (Hide)
        {
            HidePage();

        }
        else
        {
            ShowPage();

        }
    }

    public void ShowPage()
    {
        // The page needs a CanvasGroup; without one, GetComponent returns null and this throws.
        // Alpha 1 with interactable and blocksRaycasts on makes the page visible and clickable,
        // while HidePage turns all three off so a hidden page lets clicks pass through.
        CanvasGroup myCanvasGroup = GetComponent<CanvasGroup>();
        myCanvasGroup.alpha = 1;
        myCanvasGroup.interactable = true;
        myCanvasGroup.blocksRaycasts = true;
    }

    public void HidePage()
    {
        CanvasGroup myCanvasGroup = GetComponent<CanvasGroup>();
        myCanvasGroup.alpha = 0;
        myCanvasGroup.interactable = false;
        myCanvasGroup.blocksRaycasts = false;
    }

    public void UpdateGraphic()
    {
        UpdateGeometry();
    }

    private void ConfigureUIPage()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        // Anchors at the parent's corners with zero offsets make the page fill the canvas at any
        // size.
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;

        rectTransform.pivot = new Vector2(0.5f, 0.5f);

        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
    }


    public bool AnyCanvasInHierarchy()
    {
        Debug.Log("Looking for Canvas...");

        int count = 0;

        // Only active canvases are found.
        Canvas[] objectsInScene = GameObject.FindObjectsOfType(typeof(Canvas)) as Canvas[];
        foreach (Canvas inScene in objectsInScene)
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
        myCanvasGO.AddComponent<UI_Pages_Manager>();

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
        // Overlay mode draws over the scene, and scaling against 1920 by 1080 keeps page sizes
        // proportional at other resolutions.
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;

        CanvasScaler canvasScaler = go.GetComponent<CanvasScaler>();
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(1920, 1080);
    }

    private void SetChildOfCanvas()
    {
            // With several canvases, the one FindObjectOfType returns is used, and with none the
            // page stays where it is. SetParent keeps world values, so local position and scale
            // are reset after it.
            Canvas myCanvas = GameObject.FindObjectOfType(typeof(Canvas)) as Canvas;

            if (myCanvas != null)
            {
                
                transform.SetParent(myCanvas.transform);
                transform.localPosition = Vector2.zero;
                transform.localScale = Vector2.one;

            }
    }

}
