using UnityEngine;

/// <summary>
/// Flies along its up axis and is removed after lifetime seconds; the first ship tagged targetTag
/// that it touches takes damage, and the bullet is removed.
/// </summary>
public class Bullet : MonoBehaviour 
{
	public float speed = 6;
	public float damage = 10;
	public float lifetime = 3;
	public string targetTag = "Enemy";
	
	void Start()
	{
		Destroy(gameObject,lifetime);
	}
	
	void FixedUpdate()
	{
		transform.Translate(new Vector2(0,speed*Time.fixedDeltaTime));
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		ShipBase ship = col.GetComponent<ShipBase>();
		
		if(col.tag == targetTag && ship)
		{
			ship.ApplyDamage(damage);
			Destroy(gameObject);
		}
	}
}
