/*
 * Runs a yes/no dialog whose labels and actions depend on type: 0 leaves the level, 1 retries
 * after a failure, 2 offers a bullet for diamonds and 3 exits the game. InitInfo fills the labels
 * and should run after type is set; Start hooks both buttons to handlers that switch on the same
 * value.
 */
using UnityEngine;

public class YesOrNoWindowControl : MonoBehaviour 
{
    public UILabel infoDesc;
    public UILabel yesDesc;
    public UILabel noDesc;

    public GameObject yesBtn ;
    public GameObject noBtn ;
    public GameObject closeObj;
    /// <summary>
    /// Types 2 and 3 are also handled below.
    /// </summary>
    public int type = 0;//0 退出关卡， 1，失败退出
	// Use this for initialization
	void Start () {
        UIEventListener.Get(yesBtn).onClick = YesClick;
        UIEventListener.Get(noBtn).onClick = NoClick;
	}

    public void InitInfo()
    {
        switch (type)
        {
            case 0:
                infoDesc.text = "确定要离开本关吗？";
                yesDesc.text = "离开";
                noDesc.text = "继续";
                break;
            // Type 1 keeps whatever text the labels already hold.
            case 1:
                break;
            case 2:
                infoDesc.text = "花费10钻石购买一个子弹继续？";
                yesDesc.text = "确定";
                noDesc.text = "取消";
                break;
            case 3:
                infoDesc.text = "确定要离开游戏？";
                yesDesc.text = "离开";
                noDesc.text = "留下来";
                break;
            default:
                break;
        }
    }

    void YesClick(GameObject btn)
    {
        switch (type)
        {
            case 0:
                // Leaving spends one life before loading the level select scene.
                Common.instance.setLife(Common.instance.getLife() - 1);
                Application.LoadLevel("LevelSelectScene");
                break;
            case 1:
                // A life is spent when one is available, unless infinite life is set.
                if (Common.instance.getLife() >= 1 && Common.instance.GetIsInfiniteLife() != 1)
                {
                    Common.instance.setLife(Common.instance.getLife() - 1);
                    Application.LoadLevel(Application.loadedLevelName);
                }
                else if (Common.instance.GetIsInfiniteLife() == 1)
                {
                    Application.LoadLevel(Application.loadedLevelName);
                }
                else
                {
                    // With no life and no infinite life, an info window is shown and the dialog
                    // stays open.
                    GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
                    UILabel label = infoWindow.GetComponentInChildren<UILabel>();
                    label.text = "体力不足!";
                }
                break;
            case 2:
                Destroy(closeObj);
              	
                break;
            case 3:
                // Exit is called through Common's obj.
                Common.instance.obj.Call("Exit");
                break;
            default:
                break;
        }
    }

    void NoClick(GameObject btn)
    {
        switch (type)
        {
            case 0:
                // Clears the shared window flag before removing the dialog object.
                GameControl.isWindowOpen = false;
                Destroy(closeObj);
                break;
            case 1:
                GameControl.isWindowOpen = false;
                Destroy(closeObj);
                break;
            case 2:
                // No does nothing for type 2, so the window stays open.
                break;
            case 3:
                // Type 3 closes the dialog without touching isWindowOpen.
                Destroy(closeObj);
                break;
            default:
                break;
        }
    }
	// Update is called once per frame
	void Update () {
	    
	}
}
