/*
 * Explodes the object, pushing and scoring what lies within radius, chain-detonating nearby bombs
 * after a delay, spawning an explosion prefab and shaking the main camera. Objects tagged Bomb
 * explode only when hit by a Bullet; others explode on any collision.
 */
using UnityEngine;

public class BombControl : MonoBehaviour
{
	public float radius = 10f;

	public float power = 1000f;

	public bool canBomb = true;

	public float delayTime = 1.5f;

	private void Bomb()
	{
		// Cleared first so that a later chained blast reaching this still-existing object does not
		// schedule it again.
		canBomb = false;
		ScoreControl component = GetComponent<ScoreControl>();
		if (component != null)
		{
			component.CalcScore(gameObject, true);
		}
		Vector2 explosionPos = gameObject.transform.position;
		Collider2D[] colliders = Physics2D.OverlapCircleAll(explosionPos, radius);
		GameObject explosion = (GameObject)Instantiate(Resources.Load("Prefab/sugarbom"));
		explosion.transform.position = explosionPos;
		foreach (Collider2D hit in colliders)
		{
			if (!hit)
			{
				continue;
			}
			if (hit.rigidbody2D)
			{
				hit.rigidbody2D.AddExplosionForce(power, explosionPos, radius);
			}
			if (hit.name == "monBoom" || hit.tag == "Bomb")
			{
				BombControl bombControl = hit.gameObject.GetComponent<BombControl>();
				Animator animator = hit.gameObject.GetComponent<Animator>();
				if (animator)
				{
					if (hit.tag == "Bomb")
					{
						animator.Play("bombFlicker");
					}
					if (hit.name == "monBoom")
					{
						animator.Play("monsterBombFlicker");
					}
					// Only armed bombs are scheduled, and DelayBomb disarms them at once, so
					// overlapping bombs trigger each other at most once.
					if (bombControl && bombControl.canBomb)
					{
						bombControl.DelayBomb();
					}
				}
			}
			// Monsters other than this object and monBoom are scored by passing this bomb and
			// true.
			if (hit.tag == "Monster" && hit.gameObject != gameObject && hit.name != "monBoom")
			{
				ScoreControl scoreControl = hit.gameObject.GetComponent<ScoreControl>();
				if (scoreControl)
				{
					scoreControl.CalcScore(gameObject, true);
				}
			}
		}
		iTween.ShakePosition(GameObject.FindWithTag("MainCamera"), new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		// For an object tagged Monster, its ScoreControl is called a second time here, and the
		// object is destroyed directly only if it has none.
		if (tag != "Monster")
		{
			Destroy(gameObject);
		}
		else
		{
			ScoreControl component1 = gameObject.GetComponent<ScoreControl>();
			if (component1)
			{
				component1.CalcScore(gameObject, true);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}

	private void DelayBomb()
	{
		canBomb = false;
		Invoke("Bomb", delayTime);
	}

	private void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		Debug.Log("碰撞到的物体的名字是：" + collisionInfo.gameObject.name);
		if (tag != "Bomb" || collisionInfo.gameObject.tag == "Bullet")
		{
			Bomb();
		}
	}

	private void Start()
	{
		canBomb = true;
	}

	private void Update()
	{
	}
}
