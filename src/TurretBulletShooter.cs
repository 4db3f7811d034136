using UnityEngine;

/// <summary>
/// A gun that turns toward the nearest object tagged "Enemy" before it fires; with none left it fires
/// the way it last pointed.
/// </summary>
public class TurretBulletShooter : BulletShooter 
{
	public override void Firebullet()
	{
		GameObject target = null;
		float nearest = float.MaxValue;
		
		foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			Vector2 toEnemy = enemy.transform.position - transform.position;
			if(toEnemy.sqrMagnitude < nearest)
			{
				nearest = toEnemy.sqrMagnitude;
				target = enemy;
			}
		}
		
		if(target)
		{
			Vector2 aim = target.transform.position - transform.position;
			transform.up = aim;
		}
		
		base.Firebullet();
	}
}
