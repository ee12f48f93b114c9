/*
 * Shows zero to three star icons on a level button from the stored state of the level named after
 * this GameObject; all stars start hidden, and any state above three shows all three.
 */
using UnityEngine;

public class LevelSelectBtnControl : MonoBehaviour {

	public GameObject star1;
	
	public GameObject star2;
	
	public GameObject star3;

	// Use this for initialization
	void Start () {
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		int startNum = Common.instance.GetLevelState(this.name);
	
		switch(startNum)
		{
		case 0:
			break;
		case 1:
			star1.SetActive(true);
			break;
		case 2:
			star1.SetActive(true);
			star2.SetActive(true);
			break;
		case 3:
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
			break;
		default:
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);

			break;

		}
	}
	
	// Update is called once per frame
	void Update () {

	}

}
