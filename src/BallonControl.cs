/*
 * Destroys the object when it collides with anything tagged spine, stone, Bullet or Iron, first
 * scoring the hit through an attached ScoreControl if one exists.
 */
using UnityEngine;

public class BallonControl : MonoBehaviour
{
	private void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		if (collisionInfo.collider.tag == "spine" || collisionInfo.collider.tag == "stone" || collisionInfo.collider.tag == "Bullet" || collisionInfo.collider.tag == "Iron")
		{
			ScoreControl component = GetComponent<ScoreControl>();
			if (component != null)
			{
				component.CalcScore(collisionInfo.gameObject, false);
			}
			Destroy(gameObject);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
