/*
 * Each frame shows the life timer as minutes and seconds, or hides the label once infinite life is
 * on.
 */
using UnityEngine;

public class LifeTimerLabelControl : MonoBehaviour {

	UILabel lifeTimerLabel;

	// Use this for initialization
	void Start () {
		lifeTimerLabel = GetComponent<UILabel>();

	}
	
	// Update is called once per frame
	void Update () {

		if(Common.instance.GetIsInfiniteLife() == 1)
		{
			lifeTimerLabel.gameObject.SetActive(false);
		}else
		{
			lifeTimerLabel.text = getLifeTimerString();
		}
	}

	string getLifeTimerString()
	{
		int lifeTime = GameTimer.instance.getLifeTime();
		int min = lifeTime/60;
		int sec = lifeTime%60;

		// Pads the seconds, e.g. 125 seconds gives "2:05" rather than "2:5".
		if(sec < 10)
		{
			return min + ":0" + sec;
		}else
		{
			return min + ":" + sec;
		}
	}
}
