/*
 * While status is GamePlay and no board, UI press or flying bullet blocks input, holding the mouse
 * button shows the aim line and turns this object about Z toward the cursor.
 */
using UnityEngine;

public class GunControl : MonoBehaviour {

	public GameObject arrowLine;
	public GameObject lead;

	private Animator anime;
	// Use this for initialization
	void Start () {
		arrowLine.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (Common.instance.getUnlockBoard () || Common.instance.getInUIPress () || Common.instance.getBulletFly () || Common.instance.GetGameStatus() != defines.MainGameStatus.GamePlay)
			return;
		if (Input.GetMouseButton (0)) {
			arrowLine.SetActive(true);
			Vector2 pos = Camera.main.WorldToScreenPoint(new Vector2 (transform.position.x,transform.position.y));
			Vector2 dir = new Vector2(Input.mousePosition.x-pos.x,Input.mousePosition.y-pos.y);
			
			// Atan2 measures from the +X axis: a cursor straight above the gun gives 90 degrees.
			float angle = Mathf.Atan2(dir.y,dir.x)*Mathf.Rad2Deg;
			transform.rotation = Quaternion.Euler (0, 0, angle);
		}
	}
}
