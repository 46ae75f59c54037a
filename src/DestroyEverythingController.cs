/*
 * Destroys the GameObject of any 2D collider that enters this object's trigger or collides with
 * it.
 */
using UnityEngine;

public class DestroyEverythingController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter2D(Collider2D collider)
    {
        Destroy(collider.gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(collision.gameObject);
    }
}
