using UnityEngine;

public class ScoreAnimeControl : MonoBehaviour {


	Animator animator;
	// Use this for initialization
	void Start () {
		
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the object once layer 0's current state has played through.
		if(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			Destroy(this.gameObject);
		}


	}
}
