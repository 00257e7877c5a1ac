// The start: the engine's part and no more. It builds in code what a scene file would hold, runs
// frames through the engine stand-in (stubs/UnityEngine) and prints what happened.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string GameScenesFolder = "Prefabs/Game Scenes/";

    /// <summary>
    /// The scene: the hero, the background row, the section prefabs and their manager, the pages and
    /// a score text. Nothing has started until the first frame.
    /// </summary>
    public static (Character_Controller hero, G_Background_Controller background, G_Game_Scene_Manager sections, UI_Page gamePage, UI_Page gameoverPage) BuildScene()
    {
        GameObject heroObject = new GameObject("Hero") { tag = "Player" };
        heroObject.AddComponent<Rigidbody2D>();
        Character_Controller hero = heroObject.AddComponent<Character_Controller>();
        hero.autoMove = true;
        hero.speed = 10;

        // The row slides by the hero's x velocity x paralaxSpeed / 100 each frame, while physics
        // moves the hero by velocity x 0.02: at 1 the hero gains on the row and passes its tiles.
        G_Background_Controller background = new GameObject("Background").AddComponent<G_Background_Controller>();
        background.BackgroundSprite = new Sprite { size = new Vector2(20, 10) };
        background.initialBackgrounds = 3;
        background.paralaxSpeed = 1;

        G_Game_Scene_Manager sections = new GameObject("Game Scene Manager").AddComponent<G_Game_Scene_Manager>();
        sections.randomizeGameScenes = true;
        sections.initialGameScenes = 3;
        sections.startGameScene = MakeGameScenePrefab("Start Scene", 0);
        MakeGameScenePrefab("Game Scene A", 1);
        MakeGameScenePrefab("Game Scene B", 2);

        UI_Page gamePage = MakePage("Game Page");
        UI_Page gameoverPage = MakePage("Gameover Page");
        ((UI_Pages_Manager)GameObject.FindObjectOfType(typeof(UI_Pages_Manager))).GameoverPage = gameoverPage;
        gameoverPage.Hide = true;
        gameoverPage.HideShowPage();

        UI_Simple_Text score = new GameObject("Score Text").AddComponent<UI_Simple_Text>();
        score.StartSettings();
        score.textTypeIndex = 0;
        score.ChangeTextType();

        return (hero, background, sections, gamePage, gameoverPage);
    }

    /// <summary>A section with a platform, a coin and an enemy, put under Resources as a prefab.</summary>
    static GameObject MakeGameScenePrefab(string name, int colliderIndex)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<G_Game_Scene>();

        G_Platform platform = AddPiece<G_Platform>(prefab, "Platform");
        platform.colliderIndex = colliderIndex;
        platform.ChangeCollider();

        G_Coin coin = AddPiece<G_Coin>(prefab, "Coin");
        coin.colliderIndex = colliderIndex;
        coin.ChangeCollider();

        G_Enemy enemy = AddPiece<G_Enemy>(prefab, "Enemy");
        enemy.colliderIndex = colliderIndex;
        enemy.ChangeCollider();

        Resources.Add(GameScenesFolder, prefab);
        return prefab;
    }

    static T AddPiece<T>(GameObject gameScene, string name) where T : Component, new()
    {
        GameObject piece = new GameObject(name);
        piece.transform.SetParent(gameScene.transform);
        return piece.AddComponent<T>();
    }

    static UI_Page MakePage(string name)
    {
        GameObject pageObject = new GameObject(name);
        pageObject.AddComponent<CanvasGroup>();
        UI_Page page = pageObject.AddComponent<UI_Page>();
        page.StartSettings();
        return page;
    }

    static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 400;
        var scene = BuildScene();

        for (int frame = 1; frame <= frames; frame++)
        {
            EngineStandIn.StepFrame();
            if (frame == 1 || frame % 50 == 0)
            {
                Console.WriteLine($"frame {frame}: hero x {scene.hero.transform.position.x:0.0}");
                PrintRows(scene.sections, scene.background);
            }
        }

        Console.WriteLine("game over");
        G_Game_Scene_Manager.gameoverTrigger = true;
        EngineStandIn.StepFrame();
        foreach (UI_Page page in new[] { scene.gamePage, scene.gameoverPage })
        {
            Console.WriteLine($"  {page.gameObject.name}: {(page.GetComponent<CanvasGroup>().alpha == 1 ? "shown" : "hidden")}");
        }
        Console.WriteLine($"  active page: {UI_Pages_Manager.activePage.gameObject.name}");
        PrintRows(scene.sections, scene.background);
    }

    static void PrintRows(G_Game_Scene_Manager sections, G_Background_Controller background)
    {
        Console.WriteLine("  sections x: " + string.Join(", ", sections.activeGameScenes.Select(s => s.transform.position.x.ToString("0.0"))));
        Console.WriteLine("  tiles x:    " + string.Join(", ", Enumerable.Range(0, background.transform.childCount).Select(i => background.transform.GetChild(i).position.x.ToString("0.0"))));
    }
}
