// Small working replacement for the NGUI widgets the scripts set: each keeps its value for the host to read. There is
// no drawing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Moves the view by delta along y.</summary>
	public void Scroll(float delta) { transform.localPosition += new Vector3(0, delta, 0); }

	/// <summary>Would move the scroll bars to the view's position; there are none here.</summary>
	public void UpdatePosition() { }
}
