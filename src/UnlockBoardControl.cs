/*
 * Marks the unlock board as open in Common on Start, and lays out one to six lock icons under
 * lockBG when addLock is called, taking scale, spacing and start point from a table row chosen by
 * lock count.
 */
using UnityEngine;

public class UnlockBoardControl : MonoBehaviour 
{
    public GameObject lockBG ;
    /// <summary>
    /// Row n-1 holds the layout for n locks, so addLock needs a lockNum from 1 to 6.
    /// </summary>
    private lockPosition[] lockPoss = new lockPosition[] {
        new lockPosition(1, 1.5f, new Vector2(0,-26), 0, 0, 0),
        new lockPosition(1, 1.3f, new Vector2(-81,-26), 166, 0, 0),
        new lockPosition(1, 1.0f, new Vector2(6,17), 244, 79, -121),
        new lockPosition(1, 0.8f, new Vector2(-61,26), 114, 103, 0),
        new lockPosition(1, 0.8f, new Vector2(-59,29), 105, 105, -52),
        new lockPosition(1, 0.8f, new Vector2(-108,29), 105, 105, 0)
    
    };
	// Use this for initialization
	void Start () 
    {
        Common.instance.setUnlockBoard(true);
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    public void addLock(int lockNum)
    {
        //第一个锁的位置
        Vector2 pos = lockPoss[lockNum - 1].firstPositon;

        float firstX = pos.x;
        float firstY = pos.y;
        // Each pass places lock i at pos, then works out where the next lock goes.
        for (int i = 1; i <= lockNum; i++ )
        {
            GameObject lock1 = (GameObject)Instantiate(Resources.Load("Prefab/UI/lockItem"));
            // Setting the parent first makes the following localPosition and scale relative to
            // lockBG.
            lock1.transform.parent = lockBG.transform;
            lock1.transform.localPosition = pos;
            lock1.transform.localScale = Vector2.one * lockPoss[lockNum - 1].scale;

            // The top row holds lockNum/2 locks with integer division, or both locks when lockNum
            // is 2; for example, with 5 the top row is locks 1 and 2, and lock 3 starts the lower
            // row.
            if (i < lockNum/2 || lockNum == 2)
            {
                pos = new Vector2(pos.x + lockPoss[lockNum - 1].xDistance, firstY);
            }
            else
            {
                // Lower-row x restarts at firstX plus xOffset and steps by xDistance; for 5 locks
                // this gives x values of -111, -6 and 99 at y -76.
                pos = new Vector2(firstX + lockPoss[lockNum - 1].xOffset + (i - lockNum / 2) * lockPoss[lockNum - 1].xDistance,firstY - lockPoss[lockNum - 1].yDistance);
            }
        }
        
        
    }

    private struct lockPosition
    {
        public int lockNum;
        public float scale;
        public Vector2 firstPositon;
        public float xDistance;
        public float yDistance;
        //y偏移起点是 firstPositon.x
        public float xOffset;

        public lockPosition(int lockNum, float scale, Vector2 firstPositon, float xDistance, float yDistance, float xOffset)
        {
            this.lockNum = lockNum; 
            this.scale = scale; 
            this.firstPositon = firstPositon ;
            this.xDistance = xDistance;
            this.yDistance = yDistance;
            this.xOffset = xOffset;
        
        }
    }
}
