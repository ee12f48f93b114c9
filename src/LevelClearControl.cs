/*
 * Plays level-end sounds only when the global music flag is on, and labels the level number taken
 * from the scene name.
 */
using UnityEngine;

public class LevelClearControl : MonoBehaviour {
	public AudioClip starSound;
	public AudioClip winSound;
	public AudioClip loseSound;
	public AudioClip win3StarSound;
	AudioSource audioSource;
	public UILabel levelNameLabel;
	// Use this for initialization
	void Start () {
		audioSource = (AudioSource) gameObject.AddComponent("AudioSource");
		audioSource.clip = starSound;
		if (levelNameLabel != null) {
			// Takes the second underscore-separated piece of the scene name, so level_12 gives 12.
			// A name with no underscore makes the index throw.
			levelNameLabel.text = "第" + Application.loadedLevelName.Split('_')[1] + "关";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void playStarSound() {
		if (GameControl.isMusicOn) {
			audioSource.Play();
		}
	}
	
	/// <summary>
	/// Each call adds another AudioSource, so repeated calls leave extra sources on the object. The
	/// star sound instead reuses the one made in Start.
	/// </summary>
	public void playWinSound() {
		AudioSource wSource = (AudioSource) gameObject.AddComponent("AudioSource");
		wSource.clip = winSound;
		if (GameControl.isMusicOn) {
			wSource.Play();
		}
	}
	
	public void playThreeStarWinSound() {
		AudioSource wSource = (AudioSource) gameObject.AddComponent("AudioSource");
		wSource.clip = win3StarSound;
		if (GameControl.isMusicOn) {
			wSource.Play();
		}
	}
	
	public void playLoseSound() {
		AudioSource wSource = (AudioSource) gameObject.AddComponent("AudioSource");
		wSource.clip = loseSound;
		if (GameControl.isMusicOn) {
			wSource.Play();
		}
	}
}
