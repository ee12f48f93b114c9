/*
 * On a Bullet hit, follows HingeJoint2D connected bodies from this object while they are tagged
 * rope, destroys those rope objects, then removes the last joint reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		if(collisionInfo.collider.tag == "Bullet"){
			HingeJoint2D head = this.GetComponent<HingeJoint2D>();
			if(!head){
				return;
			}
			List<GameObject> temp = new List<GameObject>();
			while(true){
				Rigidbody2D r = head.connectedBody;
				if(!r)break;
				GameObject rope = r.gameObject;
				if(rope.tag !="rope")break;
				temp.Add(rope);
				head = rope.GetComponent<HingeJoint2D>();
				if(!head)break;
			}
			for(int i=0;i<temp.Count;i++){
				Destroy(temp[i]);
			}
			// If the walk stopped at a missing or non-rope body, head is the joint of the last
			// object kept, possibly this one.
			Destroy(head);
		}
	}
}
