/*
 * Downloads the image at the shared announcement URL and, once the download ends without error,
 * shows it on the NGUI 2D sprite of the assigned object.
 */
using UnityEngine;
using System.Collections;

public class AnnouncementControl : MonoBehaviour {
	public GameObject announcementImg;
	// Use this for initialization
	void Start () {
		StartCoroutine (LoadTexture (Common.instance.announcementData.ImgUrl));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator LoadTexture(string url) {
    	WWW www = new WWW (url);
	    yield return www;

		// On an error the sprite is left as it was. A missing texture sets it to null. The request
		// is disposed in both cases.
		if (string.IsNullOrEmpty(www.error))
		{
			Texture2D t = www.texture;
			Sprite s = null;
			if (t != null)
			{
				s = Sprite.Create(
				    t, 
				    new Rect(0, 0, t.width, t.height), 
				    new Vector2(0.5f, 0.5f)
				);
			}
			
			UI2DSprite sprite = announcementImg.GetComponent<UI2DSprite>();
	
			//为Image设置背景图片
			sprite.sprite2D = s;
			
		}
		www.Dispose();
	}
}
