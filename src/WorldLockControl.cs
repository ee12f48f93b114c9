/*
 * Shows the lock over one world until the star total reaches unlockNum or the world is saved as
 * unlocked, and then removes itself. The lock opens an info window, and the unlock button opens an
 * unlock panel after storing worldId as the world to buy. unLockWorld saves the unlock and plays
 * the lock clip at once, plays the cloud clip after 0.5 s, and destroys the overlay after 1.5 s.
 */
using UnityEngine;

public class WorldLockControl : MonoBehaviour 
{
    public UILabel unlockStarLabel  ;
    public GameObject unlockBtn ; 
    public GameObject cloud;
    public GameObject lockItem;
    public int worldId;//代表第几个大世界
    public int unlockNum ;//代表解锁此世界需要的星星数量
	// Use this for initialization
	void Start ()
    {
        int num = Common.instance.GetAllGetStarCount();
        //如果解锁数已经到达，并此世界已经解锁销毁
        if (num >= unlockNum || Common.instance.GetWorldUnlock(worldId) == 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            // Shows progress as earned over required, for example 12/30.
            unlockStarLabel.text = num.ToString() + "/" + unlockNum.ToString();
            UIEventListener.Get(unlockBtn).onClick = ButtonClick;
            UIEventListener.Get(lockItem).onClick = LockClick;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

     void LockClick(GameObject btn)
    {
        GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
        UILabel label = infoWindow.GetComponentInChildren<UILabel>();
        label.text = "星星数量不足，全三星可解锁。";


        
    }

    void ButtonClick(GameObject btn)
    {
        GameObject unlockPanel = (GameObject)Instantiate(Resources.Load("Prefab/UI/UnlockPanel"));
        unlockPanel.transform.parent = GameObject.Find("Panel").transform;
        unlockPanel.transform.localScale = Vector2.one;
        Common.instance.SetBuyWorldId(worldId);
    }

    public void unLockWorld()
    {
        Destroy(unlockBtn);

        Common.instance.SetWorldUnlock(worldId);
        UnlockLock();
        // Invoke finds these methods by their name strings, so the methods must keep these names.
        Invoke("UnlockCloud",0.5f);
        Invoke("UnlockOver", 1.5f);
    }

    private void UnlockLock()
    {
        Animator animator = lockItem.GetComponent<Animator>();
        // The animator is enabled before Play so the clip runs even if the component was off.
        animator.enabled = true; ;
        animator.Play("ls_worldUnlock");     
    }

    private void UnlockCloud()
    {
        Animator animator = cloud.GetComponent<Animator>();
        animator.Play("ls_Cloudout");      
    }

    private void UnlockOver()
    {
        Destroy(this.gameObject);
    }
}
