/*
 * Plays a star clip on an AudioSource added at runtime, only when music is on, and spawns a
 * floating "+score" label under the UI Panel, 50 units below this object's position in Panel-local
 * space.
 */
using UnityEngine;

public class BulletIconControl : MonoBehaviour {
	public AudioClip starSound;
	AudioSource audioSource;
	// Use this for initialization
	void Start () {
		audioSource = (AudioSource) gameObject.AddComponent("AudioSource");
		audioSource.clip = starSound;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Relies on Start having run first, because audioSource is only created there.
	/// </summary>
	public void playSound() {
		if (GameControl.isMusicOn) {
			audioSource.Play();
		}
	}
	
	public void CalcScore(int score) {
		Vector2 worldPos = gameObject.transform.position;
		Vector2 localPos = GameObject.Find("Panel").transform.InverseTransformPoint(worldPos);
		GameObject perScore = (GameObject)Instantiate(Resources.Load ("Prefab/scoreObj"));
		UILabel label = perScore.GetComponentInChildren<UILabel>();
		perScore.transform.parent = GameObject.Find("Panel").transform;
		perScore.transform.localScale = Vector3.one;
		perScore.transform.localPosition = new Vector2(localPos.x, localPos.y - 50);
		label.text = "+" + score;
	}
}
