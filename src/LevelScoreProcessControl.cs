/*
 * Places three star markers along a score bar and lights them as score thresholds are reached.
 * setStarPositon maps each threshold to an x position relative to the highest one. lightStar plays
 * a star's animation and spawns a particle on the "Panel" object at that star, using starStatus so
 * a star never lights again once it or a higher star has lit.
 */
using UnityEngine;

public class LevelScoreProcessControl : MonoBehaviour {
	
	public GameObject star1;

	public GameObject star2;

	public GameObject star3;

	int starStatus = 0;	

	/// <summary>
	/// Bar width in local units; star x positions run from -103 up to length - 103.
	/// </summary>
	int length = 205;

	float height = -4.6f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setStarPositon(int score1,int score2,int score3){
		// Float casts avoid integer division, e.g. score1 100 and score3 400 give 100/400*205 -
		// 103 = -51.75.
		star1.transform.localPosition = new Vector2((float)score1/(float)score3*length - 103,height);
		star2.transform.localPosition = new Vector2((float)score2/(float)score3*length - 103,height);
		star3.transform.localPosition = new Vector2(length - 103,height);
	}

	public void lightStar(int id)
	{
		GameObject star = star1;
		
		switch(id)
		{
		case 1:
			star = star1;
			if(starStatus >= 1)
			   return;
			starStatus = 1;
			break;
		case 2:
			star = star2;
			if(starStatus >= 2)
				return;
			starStatus = 2;
			break;
		case 3:
			star = star3;
			if(starStatus >= 3)
				return;
			starStatus = 3;
			break;
		default:
			break;

		}
		
		Animator animator = star.GetComponent<Animator>();
		animator.Play("scoreBarStar");
		
		Vector2 pos = star.transform.position;
		pos = GameObject.Find("Panel").transform.InverseTransformPoint(pos);
		
		GameObject starParticle = (GameObject)Instantiate(Resources.Load("Prefab/Particle/starParticle"));
		starParticle.transform.parent = GameObject.Find("Panel").transform;
		starParticle.transform.localScale = Vector3.one;
		starParticle.transform.localPosition = pos;
	}

}
