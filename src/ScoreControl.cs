/*
 * Awards score or diamonds once when this object is hit by a bullet, stone or iron, or is caught
 * in a blast. It maps its world position into the Panel's local space to place a floating +value
 * label. Score objects also spawn a death particle, and the value is reported to Main Camera by
 * SendMessage. Monsters also report their death and are destroyed.
 */
using UnityEngine;

public class ScoreControl : MonoBehaviour {
	
	public int hitScore;
	public int diamondNum = 1;
	public bool isDiamond;
	public GameObject dieEffect;
	private bool isAddScore;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter2D(Collision2D collisionInfo) {
		// These tags never score from a direct hit, but can still score through CalcScore called
		// with isInBomb.
		if (tag == "ice" || tag == "BallonBroken" || tag == "Bomb") {
			return;
		}
		CalcScore (collisionInfo.collider.gameObject, false);
	}
	
	public void CalcScore(GameObject collider, bool isInBomb) {
		// Makes the award one-shot, so every later hit or blast is ignored.
		if (isAddScore) {
			return;
		}
		if (collider.tag == "Bullet" || collider.tag == "stone" || collider.tag == "Iron" || isInBomb) {
			isAddScore = true;
			
			Vector2 newPos = gameObject.transform.position;
			// Screen space bridges the two cameras: world to screen through Camera.main, screen to
			// UI world through the UICamera on the object named Camera, then into Panel-local
			// space.
			newPos = Camera.main.WorldToScreenPoint(newPos);
			Vector2 newPos2 = GameObject.Find("Camera").GetComponent<UICamera>().camera.ScreenToWorldPoint(newPos);
			newPos2 = GameObject.Find("Panel").transform.InverseTransformPoint(newPos2);
			
			GameObject newScore = null;
			if (isDiamond) {
				newScore = (GameObject)Instantiate(Resources.Load("Prefab/UI/RewardDiamond"));
			} else {
				newScore = (GameObject)Instantiate(Resources.Load ("Prefab/scoreObj"));
			}
			UILabel perScore = newScore.GetComponentInChildren<UILabel>();
			newScore.transform.parent = GameObject.Find("Panel").transform;
			newScore.transform.localScale = Vector3.one;
			newScore.transform.localPosition = newPos2;
			if (!isDiamond) {
				perScore.text = "+" + hitScore;
			} else {
				perScore.text = "+" + diamondNum;
			}
			
			if (!isDiamond) {
				GameObject particleOrange;
				// An unset dieEffect falls back to the orange particle prefab, which is scaled by
				// 3.
				if (!dieEffect) {
					particleOrange = (GameObject)Instantiate(Resources.Load ("Prefab/Particle/ParticleDieOrange"));
				} else {
					particleOrange = (GameObject)Instantiate(dieEffect);
				}
				particleOrange.transform.position = gameObject.transform.position;
				particleOrange.transform.localScale = Vector2.one * 3;
			}
			if (!isDiamond) {
				GameObject.Find("Main Camera").SendMessage("AddGetPoint", hitScore, SendMessageOptions.DontRequireReceiver);
			} else {
				GameObject.Find("Main Camera").SendMessage("AddGetDiamond", diamondNum, SendMessageOptions.DontRequireReceiver);
			}
			if (tag == "Monster") {
				isAddScore = true;
				GameObject.Find("Main Camera").SendMessage("MonsterDie", SendMessageOptions.DontRequireReceiver);
				Destroy(gameObject);
			}
		}
	}
}
