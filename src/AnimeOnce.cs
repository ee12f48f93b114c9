/*
 * Destroys its object once its animation has played through, first calling setUnlockBoard(false)
 * on the shared Common instance.
 */
using UnityEngine;

public class AnimeOnce : MonoBehaviour
{
	private Animator animator;

	private void Start()
	{
		animator = GetComponent<Animator>();
	}

	private void Update()
	{
		if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			Common.instance.setUnlockBoard(false);
			Destroy(gameObject);
		}
	}
}
