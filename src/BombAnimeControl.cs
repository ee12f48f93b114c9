/*
 * Destroys its object once the Animator's layer-0 state reaches normalized time 1, one full play.
 */
using UnityEngine;

public class BombAnimeControl : MonoBehaviour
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
			Destroy(gameObject);
		}
	}
}
