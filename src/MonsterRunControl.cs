/*
 * Moves an object back and forth along X between left and right at speed velocity, re-applying the
 * stored velocity every frame.
 */
using UnityEngine;


public class MonsterRunControl : MonoBehaviour {
	public float left;
	public float right;
	public float velocity = 5;
	private Vector2 m_velocity;
	// Use this for initialization
	void Start () {
		m_velocity = new Vector2 (velocity, 0);
		this.rigidbody2D.velocity = new Vector2 (velocity, 0);
	}
	
	// Update is called once per frame
	void Update () {
		this.rigidbody2D.velocity = m_velocity;
		// Past right the stored direction flips to -velocity, past left to +velocity, so it
		// reverses at each bound.
		if (this.gameObject.transform.position.x > right) {
			this.rigidbody2D.velocity = new Vector2 (-velocity, 0);
			m_velocity = new Vector2 (-velocity, 0);
				}
		if (this.gameObject.transform.position.x < left) {
			this.rigidbody2D.velocity = new Vector2 (velocity, 0);
			m_velocity = new Vector2 (velocity, 0);
				}
	}
}
