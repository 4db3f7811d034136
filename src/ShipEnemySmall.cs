/*
 * Enemy ship that fires its front gun on every physics step.
 */
using UnityEngine;

public class ShipEnemySmall : ShipBase 
{
	public BulletShooter frontgun;
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		
		frontgun.Firebullet();
	}
}
