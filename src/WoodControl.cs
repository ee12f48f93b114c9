using UnityEngine;

public class WoodControl : MonoBehaviour {

    public int hitTimes = 2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D collisionInfo)
    {
        string message = "碰撞到的物体的名字是：" + collisionInfo.gameObject.name;
        Debug.Log(message);
        // Any 2D collision counts as one hit, whatever struck the block. With the default 2 it
        // breaks on the second hit.
        hitTimes --;
        if (hitTimes <= 0)
        {
            Destroy(gameObject);
        }
    }
    
}
