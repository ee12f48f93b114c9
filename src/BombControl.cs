using System;
using UnityEngine;

public class BombControl : MonoBehaviour
{
	public float radius = 10f;

	public float power = 1000f;

	public bool canBomb = true;

	public float delayTime = 1.5f;

	public BombControl()
	{
	}

	private void Bomb()
	{
		// Cleared first so neighbouring bombs that catch this one in their radius do not schedule
		// it again.
		this.canBomb = false;
		ScoreControl component = base.GetComponent<ScoreControl>();
		if (component != null)
		{
			component.CalcScore(base.gameObject, true);
		}
		Vector2 vector2 = base.gameObject.transform.position;
		Collider2D[] collider2DArray = Physics2D.OverlapCircleAll(vector2, this.radius);
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/sugarbom"));
		gameObject.transform.position = vector2;
		foreach (Collider2D collider2D in collider2DArray)
		{
			// Unity's null check also skips colliders already destroyed.
			if (!collider2D)
			{
				continue;
			}
			if (collider2D.rigidbody2D)
			{
				collider2D.rigidbody2D.AddExplosionForce(this.power, vector2, this.radius);
			}
			if (collider2D.name == "monBoom" || collider2D.tag == "Bomb")
			{
				BombControl bombControl = collider2D.gameObject.GetComponent<BombControl>();
				Animator animator = collider2D.gameObject.GetComponent<Animator>();
				if (animator)
				{
					if (collider2D.tag == "Bomb")
					{
						animator.Play("bombFlicker");
					}
					if (collider2D.name == "monBoom")
					{
						animator.Play("monsterBombFlicker");
					}
					// Only neighbours still able to explode are armed; each goes off delayTime
					// later, 1.5 s by default.
					if (bombControl && bombControl.canBomb)
					{
						bombControl.DelayBomb();
					}
				}
			}
			// Other monsters in range score with this bomb as the source.
			if (collider2D.tag == "Monster" && collider2D.gameObject != base.gameObject && collider2D.name != "monBoom")
			{
				ScoreControl scoreControl = collider2D.gameObject.GetComponent<ScoreControl>();
				if (scoreControl)
				{
					scoreControl.CalcScore(base.gameObject, true);
				}
			}
		}
		iTween.ShakePosition(GameObject.FindWithTag("MainCamera"), new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		// Monster-tagged bombs are destroyed here only when they have no ScoreControl.
		if (base.tag != "Monster")
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			ScoreControl component1 = base.gameObject.GetComponent<ScoreControl>();
			if (component1)
			{
				component1.CalcScore(base.gameObject, true);
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	private void DelayBomb()
	{
		this.canBomb = false;
		// Invoked by name, so renaming Bomb breaks the chain.
		base.Invoke("Bomb", this.delayTime);
	}

	private void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		Debug.Log(string.Concat("碰撞到的物体的名字是：", collisionInfo.gameObject.name));
		// Bomb-tagged objects explode only when hit by a Bullet; any other tag explodes on any
		// collision.
		if (base.tag != "Bomb" || !(collisionInfo.gameObject.tag != "Bullet"))
		{
			this.Bomb();
		}
	}

	private void Start()
	{
		this.canBomb = true;
	}

	private void Update()
	{
	}
}
