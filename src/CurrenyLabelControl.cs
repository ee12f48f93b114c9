/*
 * Rewrites a UILabel every frame from Common. The life type shows MAX when lives are infinite,
 * otherwise current over maximum, such as 3/5. The diamond type shows the diamond count, and other
 * types leave the text alone.
 */
using UnityEngine;

public class CurrenyLabelControl : MonoBehaviour {
	public int type;
	private UILabel currencyLabel;
	// Use this for initialization
	void Start () {
		currencyLabel = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		switch ((defines.CurrencyType)type) {
		case defines.CurrencyType.life:
			if (Common.instance.GetIsInfiniteLife() == defines.IsInfiniteState.IsInfinite) {
				currencyLabel.text = "MAX";
			} else {
				currencyLabel.text = Common.instance.getLife().ToString() + "/" + Common.instance.GetLifeMaxCount().ToString();
			}
			break;
		case defines.CurrencyType.diamond:
			currencyLabel.text = Common.instance.getDiamond().ToString();
			break;
		default:
			break;
		}
	}
}
