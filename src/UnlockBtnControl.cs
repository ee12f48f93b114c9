/*
 * Spends a life to open one lock on tap. With no life, the main camera is asked to open the shop;
 * otherwise a life effect and maybe a diamond appear, a random lock animation plays and the camera
 * is told to open a lock.
 */
using UnityEngine;

public class UnlockBtnControl : MonoBehaviour 
{
    private Animator animator ;
	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(this.gameObject).onClick = ButtonClick;
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}


    void ButtonClick(GameObject button)
    {
        // Fewer than one life returns before anything is spent.
        if (Common.instance.getLife() < 1)
        {
            GameObject.Find("Main Camera").SendMessage("openShop");

            return;
        }

        Common.instance.setLife(Common.instance.getLife()-1);
        GameObject life = (GameObject)Instantiate(Resources.Load("Prefab/UI/useLife"));
        life.transform.position = this.transform.position;
        life.transform.parent = GameObject.Find("Panel").transform;
        life.transform.localScale = Vector3.one;
        // Integer Range(0,100) gives 0 to 99, so 50 to 99 is an even chance of a diamond.
        if (Random.Range(0,100) >= 50)
        {
            addDiamond();
        }

        Animator animator = GetComponent<Animator>();
        string[] lockAnim = { "lock_L", "lock_C", "lock_R" };
        // Integer Range(0,3) picks index 0, 1 or 2.
        animator.Play(lockAnim[UnityEngine.Random.Range(0, 3)]);

        
        GameObject.Find("Main Camera").SendMessage("OpenOneLock");
    }

    void addDiamond()
    {       
        GameObject diamond = (GameObject)Instantiate(Resources.Load("Prefab/UI/RewardDiamond"));
        diamond.transform.position = this.transform.position;
        diamond.transform.parent = GameObject.Find("Panel").transform;
        diamond.transform.localScale = Vector3.one;

        Common.instance.setDiamond(Common.instance.getDiamond() + 1);
    }
}
