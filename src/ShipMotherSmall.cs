/*
 * Larger enemy that fires three front guns on every physics step. It drifts along its local x axis
 * at one unit per second and removes itself after 10 seconds.
 */
using UnityEngine;

public class ShipMotherSmall : ShipBase 
{
	public BulletShooter Gunfrontleft;
	
	public BulletShooter Gunfrontmid;
	public BulletShooter Gunfrontright;

	void Start()
	{
		Destroy(this.gameObject,10);
	}
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		
		Gunfrontleft.Firebullet();
		Gunfrontmid.Firebullet();
		Gunfrontright.Firebullet();
		
		transform.Translate(new Vector2(1f* Time.fixedDeltaTime,0));
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
	}
}
