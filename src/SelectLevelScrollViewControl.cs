/*
 * On start, scrolls the level list to the current world at 15 units per world, plus half a world
 * when the current level is past 6; e.g. world 3, level 8 scrolls 37.5.
 */
using UnityEngine;

public class SelectLevelScrollViewControl : MonoBehaviour {

	UIScrollView scrollView;
	const float worldHeight = 15f;

	// Use this for initialization
	void Start () {

		int curWorld = Common.instance.GetCurWorld();
		int curLevel = Common.instance.GetCurLevel();
		float scrollOffset = worldHeight * (curWorld-1);
		if(curLevel>6)
		{
			scrollOffset += 7.5f;
		}
		scrollView = GetComponent<UIScrollView>();
		scrollView.Scroll(scrollOffset);
		scrollView.UpdatePosition();


	}
	
	// Update is called once per frame
	void Update () {
	}
}
