/*
 * Marks a collectible with an ID, a value and a collider shape chosen by index; ChangeCollider
 * swaps the current 2D collider for a trigger of that shape.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class G_Coin : MonoBehaviour {
     
    public string uniqueCoinID;
    public int colliderIndex;
    public bool stateLoaded;
    public float coinValue;

	void Start () {

    }
	

	void Update () {
		
	}

    public void ChangeCollider()
    {
        // The collider is removed at once rather than at frame end, so the GetComponent calls
        // below find the new collider; an index other than 0, 1 or 2 leaves no collider.
        DestroyImmediate(GetComponent<Collider2D>());

        switch (colliderIndex)
        {
            case 0:
                gameObject.AddComponent<BoxCollider2D>();
                gameObject.GetComponent<Collider2D>().isTrigger = true;
                break;

            case 1:
                gameObject.AddComponent<CircleCollider2D>();
                gameObject.GetComponent<Collider2D>().isTrigger = true;
                break;

            case 2:
                gameObject.AddComponent<PolygonCollider2D>();
                 gameObject.GetComponent<Collider2D>().isTrigger = true;
                break;

            default:
                break;

        }
    }

}
