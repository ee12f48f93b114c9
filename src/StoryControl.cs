/*
 * Plays the story once: if it has already been played, the start scene loads; otherwise the story
 * is marked as played and the start scene loads when the animation on the first layer ends.
 */
using UnityEngine;

public class StoryControl : MonoBehaviour {


	public GameObject storyObject;

	Animator anime;
	
	bool isPlay = false;
	// Use this for initialization
	void Start () {
		if(Common.instance.GetIsPlayedStory() == 1)
		{
			Application.LoadLevel("start");

			return;
		}
		
		isPlay = true;
		Common.instance.SetIsPlayedStory();
		
		anime = storyObject.GetComponent<Animator>();

	}
	
	// Update is called once per frame
	void Update () {
		if(!isPlay)
		{
			return;
		}
		if(anime.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.00f)
		{
			Application.LoadLevel("start");
		}
	}
}
