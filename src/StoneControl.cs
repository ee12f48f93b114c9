using UnityEngine;

public class StoneControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D collisionInfo) 
    {
		if (collisionInfo.collider.tag == "Monster") {
			// Collisions with the monster are disabled before it is destroyed.
			Physics2D.IgnoreCollision(collisionInfo.collider, collider2D);
			Destroy(collisionInfo.gameObject);
		}
	}
}
