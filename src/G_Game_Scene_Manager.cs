/*
 * Builds an endless level from section prefabs loaded from Resources, placing each new copy one
 * section length to the right of the last and spawning or removing sections as the Player-tagged
 * object moves along x. activeGameScenes holds the live copies in left-to-right order, and
 * canInstantiate allows one spawn per re-arm. Game over is signalled through the static
 * gameoverTrigger, which Update polls; it then shows the game-over page, rebuilds the sections and
 * resets every background controller. SCORE, BESTSCORE and COINS are static, so all scripts share
 * one copy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class G_Game_Scene_Manager : MonoBehaviour {

    public int selectedGameScene;
    public bool randomizeGameScenes;

    public List<GameObject> GameScenes;

    public List<GameObject> activeGameScenes = new List<GameObject>();

    [Header("Game Scenes Values")]
    public int initialGameScenes;

    private bool canInstantiate = true;

    [Header("Hero Management")]
    private GameObject Hero;

    public GameObject startGameScene;

    private bool heroAutoMoveEnabled;

    [Header("Gameover Management")]
    public static bool gameoverTrigger;

    [Header("Score Management")]
    public static float SCORE;
    public static float BESTSCORE;
    public static float COINS;

    private string shortPath = "Prefabs/Game Scenes/";

    public void ClearGameScenesList()
    {
        GameScenes.RemoveRange(0, GameScenes.Count);
        GameScenes.Clear();
    }

    private void InitializeGameSceneList()
    {
        // Each call reloads the prefabs from Resources; calling this method again appends a second
        // copy of every entry.
        for (int i = 0; i < GetPrefabGameScenes().Count; i++)
        {
            GameScenes.Add(GetPrefabGameScenes()[i].gameObject);
        }
    }

    void Start ()
    {
        Hero = GameObject.FindGameObjectWithTag("Player");
        // Read once here, so later changes to autoMove on the hero do not switch the recycling
        // mode used below.
        heroAutoMoveEnabled = Hero.GetComponent<Character_Controller>().autoMove;

        // Section objects already placed under the manager are deactivated, so only the copies
        // spawned below are live.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<G_Game_Scene>() != null)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        InitializeGameSceneList();

        for (int i = 0; i < initialGameScenes; i++)
        {
            InstantiateGameScene();
            
        }
	}
	

	void Update () {

        // The flag is cleared before acting, so one trigger runs the game-over sequence once.
        if(gameoverTrigger)
        {
            gameoverTrigger = false;
            SetGameover();

        }
    }

    private void SetGameover()
    {
        UI_Pages_Manager pagesManager = FindObjectOfType(typeof(UI_Pages_Manager)) as UI_Pages_Manager;
        pagesManager.HideAllPagesDirectly();
        pagesManager.GameoverPage.Hide = false;
        pagesManager.GameoverPage.HideShowPage();
        UI_Pages_Manager.activePage = pagesManager.GameoverPage;

        ResetPlatforms();

        G_Background_Controller[] backgroundControllers = FindObjectsOfType(typeof(G_Background_Controller)) as G_Background_Controller[];
        for (int i = 0; i < backgroundControllers.Length; i++)
        {
            backgroundControllers[i].ResetBackgroundPosition();
        }

    }

    private void ResetPlatforms()
    {
     
        // Destroy is deferred, but the list is cleared right away, so the respawn below starts
        // from an empty list and places the start section first.
        for (int i = 0; i < activeGameScenes.Count; i++)
        {
            Destroy(activeGameScenes[i].gameObject);
        }

        activeGameScenes.Clear();

        for (int i = 0; i < initialGameScenes; i++)
        {
            InstantiateGameScene();
        }

    }
	
	void FixedUpdate () {

        CheckIfInstantiateNewGameScene();

    }

    private void CheckIfInstantiateNewGameScene()
    {
        // Spawns once the hero passes the second live section, then locks until a re-arm below.
        // With auto-move and sections at 0, 17 and 34, passing 17 spawns one at 51; passing 34
        // destroys the section at 0 and re-arms, and since the hero is already past 17, the next
        // step spawns one at 68.
        if (activeGameScenes.Count > 1 && Hero.transform.position.x > activeGameScenes[1].transform.position.x && canInstantiate)
        {
            InstantiateGameScene();
            canInstantiate = false;
        }

        // Auto-move recycles the oldest section. Otherwise, or with two or fewer sections, nothing
        // is removed, and spawning re-arms only while the sixth section from the end lies behind
        // the hero, which stops growth once about six sections lie ahead.
        if (heroAutoMoveEnabled && activeGameScenes.Count > 2)
        {
            if (Hero.transform.position.x > activeGameScenes[2].transform.position.x)
            {
                Destroy(activeGameScenes[0]);
                activeGameScenes.RemoveAt(0);
                canInstantiate = true;
            }
        }
        else
        {
            if (activeGameScenes.Count > 5)
            {
                if (Hero.transform.position.x > activeGameScenes[activeGameScenes.Count - 6].transform.position.x)
                {
                    canInstantiate = true;
                }
            }
        }

    }

    private void InstantiateGameScene()
    {
        // With randomizeGameScenes off, no section is spawned.
        if (randomizeGameScenes)
        {
            // Random.Range with ints excludes the upper bound, so any entry can be picked.
            // GameScenes must not be empty and needs at least one entry other than startGameScene,
            // because picking the start section retries through recursion.
            int index = UnityEngine.Random.Range(0, GameScenes.Count);
            if (startGameScene != GameScenes[index])
            {
                GameObject go;

                // An empty list gets the start section, instantiated under the manager with its
                // prefab position taken as local.
                if (activeGameScenes.Count <= 0)
                {
                    go = Instantiate(startGameScene, transform);
                }
                else
                {
                    go = GameScenes[index];

                    // The next section starts at the last one's x plus its length, for example 34
                    // + 17 = 51, at y 0.
                    float lastPosX = activeGameScenes[activeGameScenes.Count - 1].transform.position.x;
                    lastPosX += activeGameScenes[activeGameScenes.Count - 1].GetComponent<G_Game_Scene>().gameSceneLength;
                    Vector2 newPos = new Vector2(lastPosX, 0);

                    go = Instantiate(GameScenes[index], newPos, Quaternion.identity, transform);
                }

                activeGameScenes.Add(go);
            }
            else
            {
                InstantiateGameScene();
            }
        }
        else
        {

        }

    }

    private List<G_Game_Scene> GetPrefabGameScenes()
    {
        List<G_Game_Scene> gameScenes = new List<G_Game_Scene>();

        // Keeps only prefabs in this folder that carry G_Game_Scene and have at least one child,
        // so empty sections are skipped.
        GameObject[] prefabsAssets = Resources.LoadAll<GameObject>(shortPath);
        for (int i = 0; i < prefabsAssets.Length; i++)
        {
            if (prefabsAssets[i].GetComponent<G_Game_Scene>() != null)
            {
                if (prefabsAssets[i].transform.childCount > 0)
                {
                    gameScenes.Add(prefabsAssets[i].GetComponent<G_Game_Scene>());
                }

            }

        }

        return gameScenes;
    }



}
