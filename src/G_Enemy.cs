/*
 * Tags an enemy with an ID and lets ChangeCollider replace its 2D collider with a box, circle or
 * polygon picked by colliderIndex; unlike the coin's, this collider is not a trigger.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class G_Enemy : MonoBehaviour {

    public string uniqueEnemyID;
    public int colliderIndex;
    public bool stateLoaded;

    void Start () {

	}
	
	void Update () {
		
	}

    public void ChangeCollider()
    {
        DestroyImmediate(GetComponent<Collider2D>());

        // An index outside 0 to 2 leaves the object with no collider.
        switch (colliderIndex)
        {
            case 0:
                gameObject.AddComponent<BoxCollider2D>();
                break;

            case 1:
                gameObject.AddComponent<CircleCollider2D>();
                break;

            case 2:
                gameObject.AddComponent<PolygonCollider2D>();
                break;

            default:
                break;

        }
    }

}
