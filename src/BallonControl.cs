using System;
using UnityEngine;

public class BallonControl : MonoBehaviour
{
	public BallonControl()
	{
	}

	private void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		// Only these four tags pop the balloon.
		if (collisionInfo.collider.tag == "spine" || collisionInfo.collider.tag == "stone" || collisionInfo.collider.tag == "Bullet" || collisionInfo.collider.tag == "Iron")
		{
			ScoreControl component = base.GetComponent<ScoreControl>();
			if (component != null)
			{
				// Scores with the object that hit it, then the balloon is removed.
				component.CalcScore(collisionInfo.gameObject, false);
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
