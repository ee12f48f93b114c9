/*
 * Logs the name of each object that collides with it and calls Play(0) on its Animator.
 */
using UnityEngine;

public class BarControl : MonoBehaviour
{
	private Animator animator;

	private void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		Debug.Log("碰撞到的物体的名字是：" + collisionInfo.gameObject.name);
		animator.Play(0);
	}

	private void Start()
	{
		animator = GetComponent<Animator>();
	}

	private void Update()
	{
	}
}
