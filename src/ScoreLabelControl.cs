/*
 * Each time it is enabled, shows the score from the main camera's GameControl, counting up from 0
 * in 30 frame steps.
 */
using UnityEngine;
using System.Collections;

public class ScoreLabelControl : MonoBehaviour {

	UILabel scoreLabel;

	int m_score;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable()
	{
		scoreLabel = GetComponent<UILabel>();
		scoreLabel.text = "0";

		GameControl main = Camera.main.GetComponent<GameControl>();
		setScore(main.GetGetedScore());

	}

	
	void setScore(int score)
	{
		m_score = score;
		StartCoroutine(JumpNumber());
	}
	
	public IEnumerator JumpNumber()
	{
		int result = 0;
		int start = 0;
		int end = m_score;
		int jumpTimes = 30;
		// Integer division, e.g. 1000 gives 33 per step and 957 after 29 steps; the final line
		// then sets the exact total.
		int delta = (end-start)/jumpTimes;
		result = start;
		for(int i=0; i<jumpTimes-1; i++)
		{
			result += delta;
			scoreLabel.text = result.ToString();
			yield return 1;
		}
		result = end;
		scoreLabel.text = result.ToString(); 
	}
}
