using System;
using UnityEngine;

public class UnlockAnimeOnce : MonoBehaviour
{
	private Animator animator;

	public UnlockAnimeOnce()
	{
	}

	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
	}

	private void Update()
	{
		// Removes the object once layer 0's current state finishes one play.
		if (this.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
