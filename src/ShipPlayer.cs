/*
 * Player ship that follows touch or mouse input along a fixed row and fires its front gun while
 * Fire1 is held. While the player is enabled, any ship's death can grant a timed bonus: a faster
 * front gun or two active turrets. Bonuses count down in FixedUpdate. Kill ends the round instead
 * of giving score, and OnGUI lists active bonuses with their remaining time.
 */
using UnityEngine;



public class ShipPlayer : ShipBase 
{
	Vector3 nextPos;

	public BulletShooter frontgun;
	
	public GameObject RespawnObj;
	public TurretBulletShooter TurretLeft;
	public TurretBulletShooter TurretRight;
	private Bonus attackspeed;
	private Bonus turretgun;
	
	public GUISkin skin;
	
	public AudioSource impactSnd;
	
	public float sideSpeed = 1f;
	
	public float nextFire = 0.3f;
	public float boostedNextFire = 0.1f;
	
	public float miniGodCD = 2f;
	
	private Bonus[] bonusList = new Bonus[2];
	
	
	void Start()
	{
		nextPos = transform.position;
		attackspeed = new Bonus("Attack Speed",10);
		turretgun = new Bonus("Turret",10);
		
		bonusList[0] = attackspeed;
		bonusList[1] = turretgun;
	}
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		
		AndroidMovement();
		
		MouseclickDragMovement();
		
		// Moves 30% of the remaining distance each physics step, so the ship eases toward nextPos.
		transform.position = Vector2.Lerp(transform.position,nextPos,0.3f);
		
		if(Input.GetAxis("Fire1")>0)
		{
			if(attackspeed.IsActive())	frontgun.nextfire = boostedNextFire;
			else frontgun.nextfire = nextFire;
			frontgun.Firebullet();
		}
		
		if(turretgun.IsActive())
		{
			TurretLeft.Firebullet();
			TurretRight.Firebullet();
		}
		
		attackspeed.handle();
		turretgun.handle();
	}
	
	void MouseclickDragMovement()
	{
		if (Input.GetMouseButton(0) && GUIUtility.hotControl == 0)
		{
			Vector3 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The clicked point becomes the target only when this zero-length linecast finds no 2D
			// collider there.
			if(!Physics2D.Linecast(targetPos,targetPos))
			{
				nextPos = targetPos;
			}
			// Mouse targets are pinned to row y -3, while touch targets use -2.
			nextPos.z = 10;
			nextPos.y = -3;
		}
	}
	
	void AndroidMovement()
	{
		if (Input.touchCount > 0 && GUIUtility.hotControl == 0)
		{
			//stop movement if any GUI control is used.
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began)
			{
				nextPos = Camera.main.ScreenToWorldPoint(touch.position);
				nextPos.z = 10;
				nextPos.y = -2;
			}
		}
	}
	
	/// <summary>
	/// Unlike the base version, this gives no score and does not raise OnDeath. It deactivates the
	/// ship instead of destroying it, which fires OnDisable and unsubscribes from the death event.
	/// </summary>
	public override void Kill()
	{
		if(explosionOnDiePrefab)
		{
			Instantiate(explosionOnDiePrefab,transform.position,Quaternion.identity);
		}

	
		//show game over..
		GamestatsManager.Instance.GameOver();
		
		gameObject.SetActive(false);
		
		PlayerStatsManager.playerstats.SaveToDevice();
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col && col.tag=="Enemy")
		{
			Kill();
		}
	}
	
	public override void ApplyDamage(float amount)
	{
		base.ApplyDamage(amount);
		impactSnd.Play();
	}
	
	///for the bonus crap
	void OnEnable()
	{
		ShipBase.OnDeath +=  OnShipKilled;
	}
	
	void OnDisable()
	{
		ShipBase.OnDeath -= OnShipKilled;
	}
	
	void OnShipKilled(GameObject obj)
	{
		//drop bonus?
		RandomBonus();
	}
	
	void RandomBonus()
	{
		//Random bonus
		int choose = Random.Range(0,3000);
		
		// Values 2801 to 2999 pass, which is 199 of 3000, about a 6.6% chance per death.
		if(choose > 2800)
		{
			// The integer Random.Range excludes its maximum, so this yields only 0 or 1 and the
			// default case is not reached.
			choose = Random.Range(0,2);
			switch(choose)
			{
				case 0:
				attackspeed.ActivateBonus();
				break;
				case 1:
				turretgun.ActivateBonus();
				break;
				default:
				attackspeed.ActivateBonus();
				break;
			}
		}
	}
	
	public class Bonus
	{
		public string bonusName;
		public float bonusTime;
		public float countDown;
		
		public Bonus(string bname,float bTime)
		{
			bonusName = bname;
			bonusTime = bTime;
			countDown = 0;
		}
		
		public void ActivateBonus()
		{
			countDown = bonusTime;
		}
		
		public bool IsActive()
		{
			return countDown > 0;
		}
		
		public void handle()
		{
			if(IsActive())
			{
				// Inside FixedUpdate, Time.deltaTime returns the fixed step, so a 10-second bonus
				// lasts 10 seconds of game time.
				countDown -= Time.deltaTime;
			}
		}
	}
	
	void OnGUI()
	{
		GUI.skin = skin;
		
		Util.GUISizeToScreenSizeAuto(400,600);
		
		int yPos = 0;
		foreach(Bonus b in bonusList)
		{
			if(b.IsActive())
			{
				// Rounds to one decimal, so 4.36 shows as 4.4Sec.
				GUI.Label(new Rect(200,0 + yPos * 25,200,25),
				"<size=13>"+b.bonusName+"</size> "+Mathf.Round(b.countDown*10)/10+"Sec");
				
				yPos++;
			}
		}
	}
}
