/*
 * Marks a level section that a G_Game_Scene_Manager lays out in a row; gameSceneLength tells the
 * manager how far along x the next section starts.
 */
using UnityEngine;


using UnityEngine.SceneManagement;

public class G_Game_Scene : MonoBehaviour {

    public int indexInGameSceneManagerList;
    public float gameSceneLength = 17;


    public bool AnyGameSceneManagerInHierarchy()
    {
        
		int count = 0;

		// FindObjectsOfType returns only active objects, so a manager on an inactive object is not
		// counted and StartSettings creates another.
		G_Game_Scene_Manager[] objectsInScene = GameObject.FindObjectsOfType (typeof(G_Game_Scene_Manager)) as G_Game_Scene_Manager[];
		foreach( G_Game_Scene_Manager inScene in objectsInScene )
		{
			count++;
		}

		if (count == 0)
		{
			return false;
		}

		return true;
	
    }

    /// <summary>
    /// Creates a manager only when none exists, then parents the section under it.
    /// </summary>
    public void StartSettings()
    {
        if (!AnyGameSceneManagerInHierarchy())
        {
            CreateGameSceneManager();
        }

        SetAsChildOfGameSceneManager();
    }

	private void CreateGameSceneManager()
	{
		GameObject myGameSceneManagerGO = new GameObject ("Game Scene Manager");
        myGameSceneManagerGO.AddComponent<G_Game_Scene_Manager>();
	}

	private void SetAsChildOfGameSceneManager()
	{
        // With more than one manager present, whichever one FindObjectOfType returns becomes the
        // parent.
        G_Game_Scene_Manager myGameSceneManager = GameObject.FindObjectOfType (typeof(G_Game_Scene_Manager)) as G_Game_Scene_Manager;
		transform.SetParent (myGameSceneManager.transform);
	}

    void Start()
    {

    }

	void Update () {

	}

}
