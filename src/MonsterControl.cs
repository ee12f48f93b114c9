using UnityEngine;

public class MonsterControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		// Only spine and stone colliders kill the monster; bullets and other tags pass without
		// effect.
		if(collisionInfo.collider.tag == "spine" || collisionInfo.collider.tag == "stone"){
			 Destroy(this.gameObject);
		}
	}
}
