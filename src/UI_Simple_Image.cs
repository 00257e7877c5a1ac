/*
 * Image that attaches itself to a screen-space canvas. It looks for any active canvas and builds
 * one with a scaler, raycaster and event system when none exists, then parents this image to a
 * canvas at its centre with unit scale. The canvas built here has no UI_Pages_Manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Simple_Image : Image
{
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

        // Canvases on inactive objects are not found, so they do not prevent a new canvas from
        // being created.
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
        // Overlay rendering, scaled from a 1920 by 1080 reference resolution.
        Canvas canvas = go.GetComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;

        CanvasScaler canvasScaler = go.GetComponent<CanvasScaler>();
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(1920, 1080);
    }

    private void SetChildOfCanvas()
    {
            // If several canvases exist, the one FindObjectOfType returns is used; local position
            // and scale are reset because SetParent keeps world values.
            Canvas myCanvas = GameObject.FindObjectOfType(typeof(Canvas)) as Canvas;

            if (myCanvas != null)
            {
                
                transform.SetParent(myCanvas.transform);
                transform.localPosition = Vector2.zero;
                transform.localScale = Vector2.one;

            }
    }

}
