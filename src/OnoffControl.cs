using UnityEngine;

public class OnoffControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Collisions are received here but nothing reacts to them.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collisionInfo)
	{
	}
}
