using System;
using UnityEngine;

public class AnimeOnce : MonoBehaviour
{
	private Animator animator;

	public AnimeOnce()
	{
	}

	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
	}

	private void Update()
	{
		if (this.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			// Clears the unlock board flag before removing itself once layer 0 finishes.
			Common.instance.setUnlockBoard(false);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
