using UnityEngine;

/// <summary>
/// The hero, on the object tagged "Player". With autoMove on, it runs right by itself, keeping its
/// Rigidbody2D's x velocity at speed.
/// </summary>
public class Character_Controller : MonoBehaviour {

    public bool autoMove;
    public float speed;

	void FixedUpdate () {

        if (autoMove)
        {
            Rigidbody2D myRigidbody = GetComponent<Rigidbody2D>();
            myRigidbody.velocity = new Vector2(speed, myRigidbody.velocity.y);
        }
	}

}
