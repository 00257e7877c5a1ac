using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The scene is static: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so this runs before every test; without it,
    /// prefabs from earlier tests would pile up in the same Resources folder and a gameover set by
    /// one test would fire in the next.
    /// </summary>
    protected SceneTest()
    {
        EngineStandIn.ClearScene();
        G_Game_Scene_Manager.gameoverTrigger = false;
    }

    protected static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineStandIn.StepFrame();
        }
    }

    protected static float[] SectionXs(G_Game_Scene_Manager sections)
    {
        return sections.activeGameScenes.Select(section => section.transform.position.x).ToArray();
    }

    protected static float[] TileXs(G_Background_Controller background)
    {
        // Rounded to three places because a tile's world x is the row's x plus its local x, and
        // such float sums may miss values like -9.9 in the last bits.
        return Enumerable.Range(0, background.transform.childCount).Select(i => (float)System.Math.Round(background.transform.GetChild(i).position.x, 3)).ToArray();
    }
}

public class SectionTests : SceneTest
{
    [Fact]
    public void StartBuildsTheStartSectionAtItsPrefabPositionThenOthersOneLengthApart()
    {
        var scene = Program.BuildScene();
        scene.sections.startGameScene.transform.localPosition = new Vector3(5, 3, 0);
        Step(1);
        // Sections follow 17 apart from the start section's x of 5; only the start section keeps
        // its prefab's y of 3.
        Assert.Equal(new float[] { 5, 22, 39 }, SectionXs(scene.sections));
        Assert.Equal(new float[] { 3, 0, 0 }, scene.sections.activeGameScenes.Select(section => section.transform.position.y));

        // No random pick after the first is startGameScene, over many added sections.
        GameObject first = scene.sections.activeGameScenes[0];
        // Copies keep the prefab's name, so a second section named like the first would be another
        // pick of startGameScene; 2000 frames carry the hero 400 further right.
        for (int frame = 0; frame < 2000; frame++)
        {
            Step(1);
            Assert.DoesNotContain(scene.sections.activeGameScenes, section => section != first && section.name == first.name);
        }
    }

    [Fact]
    public void StartLoadsOnlyPrefabsWithASectionAndAChildAndDisablesSectionsPlacedByHand()
    {
        var scene = Program.BuildScene();
        GameObject noSection = new GameObject("No Section");
        new GameObject("Child").transform.SetParent(noSection.transform);
        // Resources.Add trims the trailing slash, so both land in the folder BuildScene fills, and
        // leave the scene.
        Resources.Add("Prefabs/Game Scenes/", noSection);
        GameObject noChild = new GameObject("No Child");
        noChild.AddComponent<G_Game_Scene>();
        Resources.Add("Prefabs/Game Scenes/", noChild);
        G_Game_Scene byHand = Object.Instantiate(scene.sections.startGameScene, scene.sections.transform).GetComponent<G_Game_Scene>();

        Step(1);

        // Only Start, A and B count; the prefab without a section and the one without a child are
        // left out.
        Assert.Equal(3, scene.sections.GameScenes.Count);
        // FindObjectsOfType sees only objects active in the hierarchy and still in the scene, so
        // the copy placed by hand was deactivated or removed in the first frame.
        Assert.DoesNotContain(byHand, Object.FindObjectsOfType(typeof(G_Game_Scene)));
    }

    [Fact]
    public void WithAutoMoveASectionIsAddedAheadAndTheFirstRemovedBehind()
    {
        var scene = Program.BuildScene();
        // 90 frames put the hero at 18, and a fourth section stands at 51; 180 frames put it at
        // 36.
        Step(90);
        Assert.Equal(new float[] { 0, 17, 34, 51 }, SectionXs(scene.sections));
        Step(90);
        Assert.Equal(new float[] { 17, 34, 51, 68 }, SectionXs(scene.sections));
        // The section at 0 has left the manager's children too, not only the list.
        Assert.Equal(4, scene.sections.transform.childCount);
    }

    [Fact]
    public void WithoutAutoMoveNoSectionIsRemoved()
    {
        var scene = Program.BuildScene();
        scene.hero.autoMove = false;
        // Physics still carries the hero to 36 in 180 frames, yet no section is removed and none
        // beyond 51 is added, unlike the 17 to 68 seen with autoMove.
        scene.hero.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        Step(180);
        Assert.Equal(new float[] { 0, 17, 34, 51 }, SectionXs(scene.sections));
    }

    [Fact]
    public void SectionStartSettingsMakesAManagerOnlyWhenNoneExistsAndSitsUnderIt()
    {
        // No manager exists yet, so the first StartSettings makes one and the second finds it;
        // both sit under it in call order.
        G_Game_Scene first = new GameObject("Section 1").AddComponent<G_Game_Scene>();
        first.StartSettings();
        G_Game_Scene second = new GameObject("Section 2").AddComponent<G_Game_Scene>();
        second.StartSettings();

        Object[] managers = Object.FindObjectsOfType(typeof(G_Game_Scene_Manager));
        Assert.Single(managers);
        Transform manager = ((G_Game_Scene_Manager)managers[0]).transform;
        Assert.Same(first.transform, manager.GetChild(0));
        Assert.Same(second.transform, manager.GetChild(1));
    }
}

public class BackgroundTests : SceneTest
{
    [Fact]
    public void StartsWithTilesOneRenderedWidthApartAndSlidesWithTheHero()
    {
        var scene = Program.BuildScene();
        // Scale 2 makes the 20-wide sprite 40 wide, the tile spacing below; at -50 the hero is
        // behind every tile.
        scene.background.transform.localScale = new Vector3(2, 1, 1);
        scene.hero.transform.position = new Vector3(-50, 0, 0);
        Step(1);
        // The hero's x velocity 10 x paralaxSpeed 1 / 100.
        Assert.Equal(0.1f, scene.background.transform.position.x, 3);
        // Local x -10, 30 and 70, each shifted by the row's 0.1.
        Assert.Equal(new float[] { -9.9f, 30.1f, 70.1f }, TileXs(scene.background));
    }

    [Fact]
    public void DropsTheFirstTileOnceTheHeroPassesTheSecondAndAppendsPastTheThirdFromTheEnd()
    {
        var scene = Program.BuildScene();
        // With a zero velocity neither hero nor row moves by itself, so only the positions set
        // here move the hero.
        scene.hero.autoMove = false;
        scene.hero.transform.position = new Vector3(9, 0, 0);
        Step(2);
        // At 9 the hero is past -10, third from the end of -10, 10, 30, so a tile is appended at
        // 50.
        Assert.Equal(new float[] { -10, 10, 30, 50 }, TileXs(scene.background));
        scene.hero.transform.position = new Vector3(11, 0, 0);
        Step(2);
        // At 11 it passes the second tile at 10, so -10 is dropped, and 10, now third from the end
        // of four, brings 70.
        Assert.Equal(new float[] { 10, 30, 50, 70 }, TileXs(scene.background));
    }
}

public class GameoverTests : SceneTest
{
    [Fact]
    public void TriggerShowsTheGameoverPageAndRebuildsBothRowsFromTheStart()
    {
        var scene = Program.BuildScene();
        Step(300);
        G_Game_Scene_Manager.gameoverTrigger = true;
        Step(1);

        // One frame clears the trigger, switches the pages and puts both rows back: sections 17
        // apart from 0, tiles 20 apart from -10, the row at x 0.
        Assert.False(G_Game_Scene_Manager.gameoverTrigger);
        Assert.Equal(1, scene.gameoverPage.GetComponent<CanvasGroup>().alpha);
        Assert.Same(scene.gameoverPage, UI_Pages_Manager.activePage);
        Assert.True(scene.gamePage.Hide);
        Assert.Equal(0, scene.gamePage.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(new float[] { 0, 17, 34 }, SectionXs(scene.sections));
        Assert.Equal(3, scene.sections.transform.childCount);
        Assert.Equal(0, scene.background.transform.position.x);
        Assert.Equal(new float[] { -10, 10, 30 }, TileXs(scene.background));
    }
}

public class UITests : SceneTest
{
    [Fact]
    public void PagesAndTheScoreTextShareTheOneCanvasThatTheFirstPageMade()
    {
        var scene = Program.BuildScene();

        // The game page made the canvas; the gameover page and score text joined it, so it has
        // three children in creation order.
        Object[] canvases = Object.FindObjectsOfType(typeof(Canvas));
        Assert.Single(canvases);
        Transform canvas = ((Canvas)canvases[0]).transform;
        Assert.NotNull(canvas.GetComponent<UI_Pages_Manager>());
        Assert.NotNull(canvas.GetComponent<GraphicRaycaster>());
        Assert.Equal(new Vector2(1920, 1080), canvas.GetComponent<CanvasScaler>().referenceResolution);
        Assert.Single(Object.FindObjectsOfType(typeof(EventSystem)));
        Assert.Equal(3, canvas.childCount);
        Assert.Same(scene.gamePage.transform, canvas.GetChild(0));
        Assert.Equal(Vector2.one, scene.gameoverPage.GetComponent<RectTransform>().anchorMax);
        Assert.Equal("ScoreText", canvas.GetChild(2).tag);
    }

    [Fact]
    public void HideShowPageFollowsHide()
    {
        var scene = Program.BuildScene();
        CanvasGroup group = scene.gameoverPage.GetComponent<CanvasGroup>();
        // BuildScene set Hide and called HideShowPage on this page, which gives alpha 0 with
        // interactable and blocksRaycasts off.
        Assert.Equal((0f, false, false), (group.alpha, group.interactable, group.blocksRaycasts));
        scene.gameoverPage.Hide = false;
        scene.gameoverPage.HideShowPage();
        Assert.Equal((1f, true, true), (group.alpha, group.interactable, group.blocksRaycasts));
    }

    [Fact]
    public void SimpleImageMakesACanvasWhenNoneExistsAndSimpleTextJoinsIt()
    {
        UI_Simple_Image image = new GameObject("Image").AddComponent<UI_Simple_Image>();
        image.StartSettings();
        UI_Simple_Text text = new GameObject("Text").AddComponent<UI_Simple_Text>();
        text.StartSettings();

        Object[] canvases = Object.FindObjectsOfType(typeof(Canvas));
        Assert.Single(canvases);
        Assert.Equal(2, ((Canvas)canvases[0]).transform.childCount);
    }

    [Fact]
    public void ChangeTextTypeMapsIndexToTypeAndTagAndAnyOtherIndexChangesNothing()
    {
        UI_Simple_Text text = new GameObject("Text").AddComponent<UI_Simple_Text>();
        string[] tags = { "ScoreText", "BestScoreText", "CoinsText", "SpecialText" };
        for (int i = 0; i < 4; i++)
        {
            text.textTypeIndex = i;
            text.ChangeTextType();
            Assert.Equal((UI_Simple_Text.TextType)i, text.thisTextType);
            Assert.Equal(tags[i], text.tag);
        }

        // Index 4 maps to no type, so the type and tag left by index 3 stay.
        text.textTypeIndex = 4;
        text.ChangeTextType();
        Assert.Equal(UI_Simple_Text.TextType.SPECIAL, text.thisTextType);
        Assert.Equal("SpecialText", text.tag);
    }
}

public class ColliderTests : SceneTest
{
    [Fact]
    public void ChangeColliderPicksTheShapeByIndexAsATriggerOnlyForCoins()
    {
        // Index 3 gives no collider, so collider?.GetType() is null.
        System.Type[] shapes = { typeof(BoxCollider2D), typeof(CircleCollider2D), typeof(PolygonCollider2D), null };
        G_Platform platform = new GameObject("Platform").AddComponent<G_Platform>();
        G_Enemy enemy = new GameObject("Enemy").AddComponent<G_Enemy>();
        G_Coin coin = new GameObject("Coin").AddComponent<G_Coin>();
        for (int i = 0; i < shapes.Length; i++)
        {
            platform.colliderIndex = enemy.colliderIndex = coin.colliderIndex = i;
            // No frame is stepped, so a deferred Destroy would leave the earlier collider first in
            // the list; GetComponent finds the new shape only if the old one is gone at once.
            platform.ChangeCollider();
            enemy.ChangeCollider();
            coin.ChangeCollider();
            foreach (Component piece in new Component[] { platform, enemy, coin })
            {
                Collider2D collider = piece.GetComponent<Collider2D>();
                Assert.Equal(shapes[i], collider?.GetType());
                if (collider != null)
                {
                    Assert.Equal(piece == coin, collider.isTrigger);
                }
            }
        }
    }
}

public class HeroTests : SceneTest
{
    [Fact]
    public void TheHeroRunsRightOnlyWithAutoMove()
    {
        var scene = Program.BuildScene();
        Step(10);
        // 10 frames × speed 10 × 0.02 = 2, counting the first frame, where Start, FixedUpdate and
        // the move all run.
        Assert.Equal(2, scene.hero.transform.position.x, 3);
        scene.hero.autoMove = false;
        scene.hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Step(10);
        // Nothing resets the zeroed velocity once autoMove is off, so the hero stays at 2.
        Assert.Equal(2, scene.hero.transform.position.x, 3);
    }
}
