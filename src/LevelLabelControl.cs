using UnityEngine;
using LitJson;

public class LevelLabelControl : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		try
		{
			UILabel label = GetComponent<UILabel>();
            // Takes the text after the first underscore, e.g. "level_12" gives 12.
            label.text = "第" + Application.loadedLevelName.Split('_')[1] + "关";

		}
		catch
		{

		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
