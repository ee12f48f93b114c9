using UnityEngine;

public class BarControl : MonoBehaviour
{
	private Animator animator;

	public BarControl()
	{
	}

	private void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		Debug.Log(string.Concat("碰撞到的物体的名字是：", collisionInfo.gameObject.name));
		// Runs on every collision with any object; no tag filter.
		this.animator.Play(0);
	}

	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
	}

	private void Update()
	{
	}
}
