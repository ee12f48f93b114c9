/*
 * Drives one projectile from aim to retirement. Start caches the AudioSource, gathers the four
 * monster-death clips and hides the sprite. During play, releasing the left mouse button launches
 * the projectile toward the pointer at VelocityLength and sends UseBullet to the object named Main
 * Camera. Update then reapplies m_velocity every frame, so that field, not the physics solver,
 * decides the motion. The collision callbacks reflect m_velocity off the contact normal and count
 * hits; at hitTimes they send CreateBullet and deactivate the object, and Rigidbody2DExtension
 * supplies the push used for bombs.
 */
using UnityEngine;

/// <summary>
/// 子弹的动作脚本
/// </summary>

public class BulletControl : MonoBehaviour {


	public float VelocityLength;
	/// <summary>
	/// Counted collisions allowed before the projectile is retired; with 1, the first counted hit
	/// ends it. On entry, Monster, rope, BallonBroken and Diamond tags, layer 5, and a Bar while
	/// isThrow is set are not counted.
	/// </summary>
	public int hitTimes=1;



	/// <summary>
	/// Impact clips chosen by playHitMusic from the tag of the object hit.
	/// </summary>
	public AudioClip sndPlayerShoot;
	public AudioClip sndMonDie1;
	public AudioClip sndMonDie2;
	public AudioClip sndMonDie3;
	public AudioClip sndMonDie4;
	public AudioClip sndHitWall;
	public AudioClip sndHitBar;
	public AudioClip sndHitIce;
	public AudioClip sndHitStone;
	public AudioClip sndHitIron;
	public AudioClip sndHitWood;
	public AudioClip sndHitRope;
	public AudioClip sndHitBallon;
	public AudioClip sndHitOnoff;
	public AudioClip sndShiedOff;
	public AudioClip sndHitStar;
	public AudioClip sndHitStick;
	public AudioClip sndHitBallonBroken;
	public AudioClip sndHitWheel;
	public AudioClip sndHitDiamond;

	public Texture2D throwBullet;
	public Texture2D normalBullet;


	//子弹的当前速度
	private Vector2 m_velocity;
	//上一次碰撞的速度
	private Vector2 lastCollisionVelocity;
	//撞击的次数
	private int m_hitTimes;

	private bool mouseDown;

	private float inputX;
	private float inputY;
	private AudioSource audioSource;
	private AudioClip[] sndMonDie;
	/// <summary>
	/// Set at launch to stop further aiming and relaunching; nothing in this class clears it, so an
	/// instance launches at most once.
	/// </summary>
	private bool inUse;
	/// <summary>
	/// Object hit most recently on entry; a repeat contact with the same Stick or Iron object is
	/// ignored.
	/// </summary>
	private GameObject lastCollisonObject;


	/// <summary>
	/// Set by SetThrowBullet; while true, contact with a Bar disables collision with that bar
	/// instead of bouncing.
	/// </summary>
	public bool isThrow=false;



	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource> ();


		sndMonDie=new AudioClip[]{sndMonDie1,sndMonDie2,sndMonDie3,sndMonDie4};
		
		// Hidden by zero alpha, so the object stays active and keeps its collider until it is
		// shown at launch.
		HideBullet (true);
	}
	
	void OnMouseDown() {
		
	}
	
	void OnMouseUp() {
		
	}

	public void SetThrowBullet(){
		SpriteRenderer bulletRender=this.GetComponent<SpriteRenderer>();
		
		bulletRender.sprite = Sprite.Create(throwBullet,new Rect(0,0,throwBullet.width,throwBullet.height),new Vector2(0.5f,0.5f));

		isThrow=true;
	}

	public void SetNormalBullet(){
		SpriteRenderer bulletRender=this.GetComponent<SpriteRenderer>();
		
		bulletRender.sprite = Sprite.Create(normalBullet,new Rect(0,0,normalBullet.width,normalBullet.height),new Vector2(0.5f,0.5f));

		isThrow=false;
	}

	public void HideBullet(bool hide){
		SpriteRenderer bulletRender=this.GetComponent<SpriteRenderer>();
		if(hide){
			bulletRender.color=new Color(1.0f,1.0f,1.0f,0.0f);
		}else{
			
			bulletRender.color=new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// During the unlock board, a UI press or any status other than GamePlay the whole method
		// is skipped, including the velocity reapply at the end, so physics moves the body freely
		// then.
		if (Common.instance.getUnlockBoard () || Common.instance.getInUIPress() || Common.instance.GetGameStatus() != defines.MainGameStatus.GamePlay)
			return;

		// Clicks over an NGUI widget other than the root belong to the UI and must not aim or
		// fire.
		if (UICamera.hoveredObject != null && UICamera.hoveredObject != GameControl.nguiRoot) {
			return;
		}
		if (Input.GetMouseButton (0)&&! inUse) {
			
			//获取当前小球所在点在屏幕中的坐标
			Vector2 curBallPos=Camera.main.WorldToScreenPoint(new Vector2(transform.position.x,transform.position.y));
			inputX=Input.mousePosition.x-curBallPos.x;
			inputY=Input.mousePosition.y-curBallPos.y;


		}

		if(Input.GetMouseButtonUp(0)&&! inUse){
			if ( GameControl.isMusicOn ){
				audioSource.PlayOneShot (sndPlayerShoot);
			}
			HideBullet(false);
			//获取当前小球所在点在屏幕中的坐标
			Vector2 curBallPos=Camera.main.WorldToScreenPoint(new Vector2(transform.position.x,transform.position.y));
			
			inputX=Input.mousePosition.x-curBallPos.x;
			inputY=Input.mousePosition.y-curBallPos.y;
			
			// 初始速度
			m_velocity = new Vector2(inputX,inputY).normalized;
			
			
			m_velocity *= VelocityLength;
			
			rigidbody2D.velocity = m_velocity;
			float angle=Mathf.Atan2(m_velocity.y,m_velocity.x)*Mathf.Rad2Deg;
			
			// Subtracting 90 points the sprite's local up axis along travel; for (6, 8) atan2
			// gives about 53.13 degrees, so the z rotation is about -36.87.
			transform.rotation=Quaternion.Euler(0.0f,0.0f,angle-90);
			
			// 创建下次的炮弹
			GameObject.Find("Main Camera").SendMessage("UseBullet", SendMessageOptions.RequireReceiver);

			inUse = true;
	}
		
		// Forcing the stored velocity each frame cancels gravity, drag and the solver's own
		// bounce, keeping the speed constant; before launch m_velocity is zero, so the projectile
		// is held in place.
		rigidbody2D.velocity = m_velocity;

	}
	
	/// <summary>
	/// Every trigger touched is deactivated; a Bomb trigger first spawns the sugarbom prefab,
	/// pushes each rigidbody within 10 units outward with force up to 1000, and shakes the camera.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collisionInfo){
		Debug.Log("碰撞到的物体的名字是："+collisionInfo.gameObject.name);
		if(collisionInfo.tag=="Bomb"){
			float radius=10.0f;
			float power=1000.0f;
			
			Vector2 explosionPos=collisionInfo.transform.position;
			Collider2D[] colliders=Physics2D.OverlapCircleAll(explosionPos,radius);
			Instantiate(Resources.Load("Prefab/sugarbom"),explosionPos,collisionInfo.transform.rotation);
			
			
			foreach(Collider2D hit in colliders){
				if(!hit) continue;
				if(hit.rigidbody2D){
					hit.rigidbody2D.AddExplosionForce(power,explosionPos,radius);
				}
			}
			iTween.ShakePosition(GameObject.FindWithTag("MainCamera"),new Vector3(0.2f,0.2f,0.2f),0.5f);
		}
		
		collisionInfo.transform.gameObject.SetActive(false);
		
	}

	void OnCollisionEnter2D(Collision2D collisionInfo){
	

		// 如果碰撞到的物体是挡板,并且炮弹仍在挡板上的话,则调整炮弹与挡板的碰撞属性，调整四砖弹打到挡板会停止运动的bug
		if(isThrow&&collisionInfo.collider.tag=="Bar"){
			Physics2D.IgnoreCollision(collisionInfo.collider,collider2D,true);
			return;
		}

		// Layer 5 is Unity's built-in UI layer; such contacts are ignored entirely.
		if(collisionInfo.collider.gameObject.layer == 5)
		{
			return;
		}

		if(lastCollisonObject!=collisionInfo.collider.gameObject){
			lastCollisonObject=collisionInfo.collider.gameObject; 
		}else if(lastCollisonObject.tag=="Stick"||lastCollisonObject.tag=="Iron"){
			return;
		}


		if ( GameControl.isMusicOn ){
			playHitMusic(collisionInfo.collider.tag);
		}
		
		// Hitting the objects named monOnoff or monOnoffB destroys every object tagged sheild or
		// sheildB respectively; handling then continues as an ordinary hit.
		if(collisionInfo.collider.name=="monOnoff"){
			GameObject[] sheilds=GameObject.FindGameObjectsWithTag("sheild");
			foreach(GameObject sheild in sheilds){
				Destroy(sheild);
			}
		}
		
		if(collisionInfo.collider.name=="monOnoffB"){
			GameObject[] sheilds=GameObject.FindGameObjectsWithTag("sheildB");
			foreach(GameObject sheild in sheilds){
				Destroy(sheild);
			}
		}

		// These targets are destroyed and the projectile passes through without a counted hit or a
		// change of direction; IgnoreCollision stops the pair from pushing apart in the meantime.
		if(collisionInfo.collider.tag=="Monster"||collisionInfo.collider.tag=="rope" 
		   ||collisionInfo.collider.tag=="BallonBroken"){


			Physics2D.IgnoreCollision(collisionInfo.collider,collider2D);
			Destroy(collisionInfo.gameObject);

			return;
		}else if(collisionInfo.collider.tag=="Diamond"){
			Physics2D.IgnoreCollision(collisionInfo.collider,collider2D);
			Destroy(collisionInfo.gameObject);
			
			return;
		}
            
		m_hitTimes ++;
		// Example: with hitTimes 3 the third counted collision requests the next projectile;
		// execution continues after deactivation, so the velocity and rotation below are still
		// updated.
		if (m_hitTimes >= hitTimes)
		{
			// 炮弹消失
			// 创建下次的炮弹
			GameObject.Find("Main Camera").SendMessage("CreateBullet", 1f, SendMessageOptions.RequireReceiver);
			gameObject.SetActive (false);

		}
		
		Debug.Log("碰撞到的物体的名字是："+collisionInfo.gameObject.name);
		Debug.Log("碰撞前速度："+m_velocity);
		Debug.Log("碰撞切线："+collisionInfo.contacts[0].normal);
		// Reflect computes v - 2(v·n)n from the first contact's normal only: (6, 8) against a
		// ceiling with normal (0, -1) becomes (6, -8), keeping its length.
		m_velocity=Vector3.Reflect(m_velocity,collisionInfo.contacts[0].normal);
		
		Debug.Log("碰撞后速度："+m_velocity);

		float angle=Mathf.Atan2(m_velocity.y,m_velocity.x)*Mathf.Rad2Deg;
		
		transform.rotation=Quaternion.Euler(0.0f,0.0f,angle-90);
		
		rigidbody2D.velocity = m_velocity;

		if(collisionInfo.collider.tag=="ice"){
			ScoreControl collidingObjectScript = collisionInfo.gameObject.GetComponent<ScoreControl> (); 
			if (collidingObjectScript != null) {
				collidingObjectScript.CalcScore (this.gameObject, false);
			}
			collisionInfo.gameObject.SetActive (false);
		}
	}



	
	/// <summary>
	/// Runs each physics step while touching. When m_velocity is unchanged since the previous call,
	/// the projectile is taken to be stuck and the hit is handled again as on entry, but with fewer
	/// cases: there are no layer, Bar, shield, BallonBroken or Diamond checks, and
	/// lastCollisonObject is only read.
	/// </summary>
	void OnCollisionStay2D(Collision2D collisionInfo){
		Debug.Log("碰撞中速度："+m_velocity);

			if(lastCollisionVelocity!=m_velocity){
			lastCollisionVelocity=m_velocity; 	
			}else{

				if(lastCollisonObject==collisionInfo.collider.gameObject){
					if(lastCollisonObject.tag=="Stick"||lastCollisonObject.tag=="Iron"){
						return;
					}

				}

				if ( GameControl.isMusicOn ){
					playHitMusic(collisionInfo.collider.tag);
				}

				if(collisionInfo.collider.tag=="Monster"||collisionInfo.collider.tag=="rope"){
					
					
					Physics2D.IgnoreCollision(collisionInfo.collider,collider2D);
					Destroy(collisionInfo.gameObject);
					
					return;
				}            
				m_hitTimes ++;
				if (m_hitTimes >= hitTimes)
				{
					// 炮弹消失
					// 创建下次的炮弹
					GameObject.Find("Main Camera").SendMessage("CreateBullet", 1f, SendMessageOptions.RequireReceiver);
					gameObject.SetActive (false);
					
				}
				
				Debug.Log("碰撞到的物体的名字是："+collisionInfo.gameObject.name);
				Debug.Log("碰撞前速度："+m_velocity);
				Debug.Log("碰撞切线："+collisionInfo.contacts[0].normal);
				m_velocity=Vector3.Reflect(m_velocity,collisionInfo.contacts[0].normal);
				
				Debug.Log("碰撞后速度："+m_velocity);

				float angle=Mathf.Atan2(m_velocity.y,m_velocity.x)*Mathf.Rad2Deg;
				
				transform.rotation=Quaternion.Euler(0.0f,0.0f,angle-90);
				
				rigidbody2D.velocity = m_velocity;

				if(collisionInfo.collider.tag=="ice"){
					ScoreControl collidingObjectScript = collisionInfo.gameObject.GetComponent<ScoreControl> ();
					if (collidingObjectScript != null) {
						collidingObjectScript.CalcScore (this.gameObject, false);
					}
					collisionInfo.gameObject.SetActive (false);
				}
		}
	}

	private void playHitMusic(string hitType) {
		// Matching is case-sensitive and any tag not listed plays nothing, so "Ice" would be
		// silent while "ice" plays.
		switch (hitType) 
		{
		case "Monster":
			int monIndex = Random.Range(0,sndMonDie.Length);

			audioSource.PlayOneShot (sndMonDie[monIndex]);
			break;
		case "Wall":
			
			audioSource.PlayOneShot (sndHitWall);
			break;
		case "Bar":
			audioSource.PlayOneShot (sndHitBar);
			break;
		case "ice":
			
			audioSource.PlayOneShot (sndHitIce);
			break;
		case "stone":
			audioSource.PlayOneShot (sndHitStone);
			break;
		case "Iron":
			audioSource.PlayOneShot (sndHitIron);
			break;
		case "Wood":
			audioSource.PlayOneShot (sndHitWood);
			break;
		case "rope":
			audioSource.PlayOneShot (sndHitRope);
			break;
		case "Ballon":
			audioSource.PlayOneShot (sndHitBallon);
			break;
		case "sheild":
			audioSource.PlayOneShot (sndHitOnoff);
			break;
		case "sheildB":
			audioSource.PlayOneShot (sndHitOnoff);
			break;
		case "Star":
			audioSource.PlayOneShot (sndHitStar);
			break;
		case "Stick":
			audioSource.PlayOneShot (sndHitStick);			
			break;
		case "BallonBroken":
			audioSource.PlayOneShot (sndHitBallonBroken);			
			break;
		case "WheelWood":
			audioSource.PlayOneShot (sndHitWheel);			
			break;
		}
	}
}



/// <summary>
/// rigidbody2D 2D扩展
/// </summary>
public static class  Rigidbody2DExtension{

	public static void AddExplosionForce(this Rigidbody2D body,float explosionForce,Vector3 explosionPosition,float explosionRadius)
	{
		// Force falls off linearly as 1 - distance/radius, so with radius 10 a body 4 units away
		// under power 1000 gets 600 along the outward direction. A body at the centre gets none,
		// and one beyond the radius gets a negative factor.
		var dir=(body.transform.position-explosionPosition);
		
		var wearoff=1-(dir.magnitude/explosionRadius);
		
		body.AddForce(dir.normalized*explosionForce*wearoff);
		
		
	}

	public static void AddExplosionForce(this Rigidbody2D body,float explosionForce,Vector3 explosionPosition
	                                     ,float explosionRadius,float upliftModifier)
	{
		var dir=(body.transform.position-explosionPosition);
		
		var wearoff=1-(dir.magnitude/explosionRadius);
		
		var baseForce=dir.normalized*explosionForce*wearoff;






		body.AddForce(baseForce);

		// The uplift ignores distance: upliftModifier 2 with radius 10 adds 0.8 times the power
		// straight up.
		var upWearoff=1-(upliftModifier/explosionRadius);
		
		var upliftForce=Vector2.up*explosionForce*upWearoff;

		body.AddForce(upliftForce);



	}
}
