using UnityEngine;

using UnityEngine.SceneManagement;

public class G_Platform : MonoBehaviour {

    public string uniquePlatformID;
    public int colliderIndex;
    public bool stateLoaded;
	
    void Start () {

	}
	

	void Update () {
		
	}

    /// <summary>
    /// Replaces the collider with a box, circle or polygon for colliderIndex 0, 1 or 2, not as a
    /// trigger. Other values leave the platform with no collider.
    /// </summary>
    public void ChangeCollider()
    {
        DestroyImmediate(GetComponent<Collider2D>());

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
