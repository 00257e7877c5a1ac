using UnityEngine;

/// <summary>
/// Sits on the canvas that UI_Page creates. Holds the game over page and the page now shown.
/// </summary>
public class UI_Pages_Manager : MonoBehaviour {

    public static UI_Page activePage;

    public UI_Page GameoverPage;

    /// <summary>
    /// Hides every page on the canvas at once.
    /// </summary>
    public void HideAllPagesDirectly()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            UI_Page page = transform.GetChild(i).GetComponent<UI_Page>();
            if (page != null)
            {
                page.Hide = true;
                page.HidePage();
            }
        }
    }

}
