/*
 * On hitting a monster, turns off further collisions between the two, scores the monster as if it
 * were caught in a blast, and restores the velocity read at the start of the callback.
 */
using UnityEngine;

public class SpineControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D collisionInfo) 
    {
        Debug.Log("碰撞到的物体的名字是：" + collisionInfo.gameObject.name);
        Vector2 oldSpeed = rigidbody2D.velocity;
		if (collisionInfo.collider.tag == "Monster") {
			Physics2D.IgnoreCollision(collisionInfo.collider, collider2D, true);
			
			ScoreControl scoreControl = collisionInfo.collider.gameObject.GetComponent<ScoreControl>();
			if (scoreControl) {
				scoreControl.CalcScore(this.gameObject, true);
			}
			
			rigidbody2D.velocity = oldSpeed;
		}
	}
}
