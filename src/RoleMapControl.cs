/*
 * On start, scrolls the level map to the player's progress and places this marker on that level's
 * button. Progress is capped at 75 and split into a world index and a level-in-world index. When a
 * pending unlock effect is stored, the marker tweens from the previous level's button to the
 * current one while map scrolling is disabled, and EnableScroll turns scrolling back on after the
 * tween.
 */
using UnityEngine;
public class RoleMapControl : MonoBehaviour {
	
	public GameObject scrollMap;

	public GameObject lightCircle;

	// Use this for initialization
	void Start () {

		int progress = Common.instance.GetLevelProcess();
		if(progress>75)
		{
			progress = 75;
		}
		// Example with a per-world count of 15: progress 16 gives map 2 and level 1, and progress
		// 15 gives map 1 and level 15.
		int mapIndex = (progress-1)/defines.PER_WORLD_LEVLE_COUNT+1;
		int levelIndex = progress - defines.PER_WORLD_LEVLE_COUNT*(mapIndex-1);
		int prevMapIndex = 0;
		int prevLevelIndex = 0;
		// The first level of a world steps back to the last level of the previous world.
		if(levelIndex == 1)
		{
			prevMapIndex = mapIndex - 1;
			prevLevelIndex = defines.PER_WORLD_LEVLE_COUNT;
		}else
		{
			prevMapIndex = mapIndex;
			prevLevelIndex = levelIndex-1;
		}

		// Below progress 8 the map keeps its start position, and from 70 on it uses a fixed offset
		// instead of the button's position.
		if(progress >= 8 && progress < 70)
		{
			Vector2 pos = GameObject.Find("slBtn" + mapIndex + "_" + progress).transform.position;
			pos = scrollMap.transform.InverseTransformPoint(pos);
			UIScrollView sv = scrollMap.GetComponent<UIScrollView>();
			sv.transform.position = pos;
			UIPanel panel = scrollMap.GetComponent<UIPanel>();
			sv.transform.localPosition = new Vector2(-pos.x, 0);
			panel.clipOffset = new Vector2(pos.x, 0);
			sv.UpdatePosition();
		}else if(progress >= 70)
		{
			Vector2 pos = GameObject.Find("slBtn" + mapIndex + "_" + progress).transform.position;
			pos = scrollMap.transform.InverseTransformPoint(pos);
			UIScrollView sv = scrollMap.GetComponent<UIScrollView>();
			sv.transform.position = pos;
			UIPanel panel = scrollMap.GetComponent<UIPanel>();
			sv.transform.localPosition = new Vector2(-4531, 0);
			panel.clipOffset = new Vector2(4531, 0);
			sv.UpdatePosition();

		}
	
		// The first level of the first world has no previous button, so the marker is not moved.
		if(mapIndex == 1 && levelIndex == 1)
		{
			return;
		}

		if(Common.instance.GetLevelUnlockEffect("level_" + progress) == 0)
		{
			Vector2 pos = GameObject.Find("slBtn" + mapIndex + "_" + progress).transform.position;

			transform.position = new Vector2(pos.x + 0.012f, pos.y + 0.06f);
			lightCircle.transform.position = pos;
		}else
		{
			UIScrollView sv = scrollMap.GetComponent<UIScrollView>();
			sv.enabled = false;

			// Clearing the flag makes the unlock tween play only once for this level.
			Common.instance.SetLevelUnlockEffect("level_" + progress, 0);

			Vector2 pos = GameObject.Find("slBtn" + mapIndex + "_" + progress).transform.position;

			transform.position = GameObject.Find("slBtn" + prevMapIndex + "_" + (progress - 1)).transform.position;

			iTween.MoveTo(this.gameObject, new Vector2(pos.x + 0.012f, pos.y + 0.06f), 1.5f);
			// Runs slightly after the 1.5 s tween ends.
			Invoke("EnableScroll", 1.6f);
			lightCircle.transform.position = GameObject.Find("slBtn" + mapIndex + "_" + progress).transform.position;
		}



	}

	void EnableScroll()
	{
		UIScrollView sv = scrollMap.GetComponent<UIScrollView>();
		sv.enabled = true;
	}


	// Update is called once per frame
	void Update () {
	
	}
}
