/*
 * Scrolls a row of sprite tiles under this object as a parallax background that follows the
 * Player-tagged object. The tiles are this object's children, and their sibling order is their
 * left-to-right order. Each Update shifts the whole parent by the hero's horizontal velocity,
 * drops the leftmost tile once the hero passes the second, and appends a tile on the right once
 * the hero passes the third tile from the end. Resetting moves the parent back to where it started
 * and rebuilds three tiles.
 */
using UnityEngine;
using System.Collections.Generic;


public class G_Background_Controller : MonoBehaviour
{

    public Sprite BackgroundSprite;
    public int initialBackgrounds;
    /// <summary>
    /// Divided by speedDivider in Start; for example, 50 gives 0.5, so a hero moving at 4 along x
    /// shifts the parent 2 units each frame.
    /// </summary>
    public float paralaxSpeed;
    /// <summary>
    /// Added to each tile's z after it is placed, on top of the base depth of 100.
    /// </summary>
    public int backgroundOrder;

    [Header("Hero")]
    private GameObject Hero;

    // Position Management
    [Header("Position Management")]

    private Vector3 initialPos;

    private float actualParalaxSpeed;
    private float speedDivider = 100;

    private float y;

    public List<GameObject> BackgroundList = new List<GameObject>();


	void Start ()
    {
        initialPos = transform.position;

        Hero = GameObject.FindGameObjectWithTag("Player");

        for (int i = 0; i < initialBackgrounds; i++)
        {
            InstantiateBackground();
        }

        actualParalaxSpeed = paralaxSpeed / speedDivider;

    }
	
	void Update ()
    {
        if(transform.childCount >= 1)
        {
            MoveBackgrounds();
        }
        

        // Destroy is deferred to the end of the frame, so a tile removed here still counts as a
        // child in the instantiate check that follows.
        CheckIfCanDestroyBackground();

        CheckIfCanInstantiateBackground();

    }

    private void CheckIfCanDestroyBackground()
    {
        if(transform.childCount > 1)
        {
            if(transform.GetChild(1).position.x < Hero.transform.position.x)
            {
                Destroy(transform.GetChild(0).gameObject);
            }
        }

    }

    private void CheckIfCanInstantiateBackground()
    {
        if(transform.childCount > 2)
        {
            // With tiles at x 0, 20 and 40 and the hero at 5, the hero is past tile 0, so a tile
            // is added at 60 and two tiles stay ahead of the hero.
            if(Hero.transform.position.x > transform.GetChild(transform.childCount-3).position.x)
            {
                InstantiateBackground();
            }
        }

    }

    private void MoveBackgrounds()
    {
        Vector3 currentPos = transform.position;

        currentPos.x += actualParalaxSpeed * Hero.GetComponent<Rigidbody2D>().velocity.x;

        transform.position = currentPos;

    }

    private void InitBackgroundList()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            BackgroundList.Add(transform.GetChild(i).gameObject);
        }
    }

    public void InstantiateBackground()
    {
        GameObject toInstantiate = new GameObject();
        toInstantiate.name = "Background " + BackgroundList.Count;
        toInstantiate.AddComponent<SpriteRenderer>();

        toInstantiate.GetComponent<SpriteRenderer>().sprite = BackgroundSprite;
        toInstantiate.transform.localScale = transform.localScale;

        if (transform.childCount == 0)
        {
            toInstantiate.transform.position = new Vector3(-10, 0, 100);
        }
        else
        {
            float previousPosX = transform.GetChild(transform.childCount - 1).position.x;
            // Tiles are laid edge to edge, with each new tile one rendered width right of the
            // current last child. The scale is copied first so the width is measured at final
            // size; for example, a 10-unit sprite at scale 2 after a tile at 30 lands at 50.
            float newBackgroundPosX = previousPosX + toInstantiate.GetComponent<Renderer>().bounds.size.x;
            toInstantiate.transform.position = new Vector3(newBackgroundPosX, 0, 100);
        }


        // SetParent keeps the world position, so the tile then takes the base z plus
        // backgroundOrder, and its local y is zeroed to sit level with the parent.
        toInstantiate.transform.SetParent(transform);
        toInstantiate.transform.position += new Vector3(0, 0, backgroundOrder);
        Vector3 newYPos = toInstantiate.transform.localPosition;
        newYPos.y = 0;
        toInstantiate.transform.localPosition = newYPos;

    }



    public void ResetBackgroundPosition()
    {
        int backgroundNumber = 3;

        transform.position = initialPos; 
        ClearBackgroundList();

        for (int i = 0; i < backgroundNumber; i++)
        {
            InstantiateBackground();
        }

    }

    public void ClearBackgroundList()
    {
        // Walking from the last child down and using DestroyImmediate empties the children at
        // once, so the next InstantiateBackground sees no children and starts again at x -10.
        for (int i = transform.childCount-1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }


}
