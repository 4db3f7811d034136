using UnityEngine;

/// <summary>
/// A gun on a child object of a ship; fires bulletPrefab from its own position and rotation, at most
/// once every nextfire seconds, however often Firebullet is called.
/// </summary>
public class BulletShooter : MonoBehaviour 
{
	public GameObject bulletPrefab;
	public float nextfire = 0.5f;
	private float fireTimer;
	
	public virtual void Firebullet()
	{
		if(fireTimer < Time.time)
		{
			fireTimer = Time.time + nextfire;
			Instantiate(bulletPrefab,transform.position,transform.rotation);
		}
	}
}
