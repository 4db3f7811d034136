/*
 * Moves the object each physics step by a velocity whose x is a cosine and whose y is a sine of a
 * growing angle. This traces a looping path scaled by radius and speed.
 */
using UnityEngine;

public class ShipSinusMovement : MonoBehaviour 
{
	public float ang = 0;
	public float radius = 1;
	public float speed = 1;
	
	public float cos_speed = 1;
	public float sin_speed = 1;
	
	void Start () 
	{
	}
	
	void FixedUpdate () 
	{
		Vector2 mypos = Vector2.zero;
		mypos.x = Mathf.Cos(ang*cos_speed) * radius;
		mypos.y = Mathf.Sin(ang*sin_speed) * radius;

		transform.Translate(mypos*Time.fixedDeltaTime*speed);

		ang += Time.fixedDeltaTime*speed;
	}
}
