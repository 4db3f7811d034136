/*
 * Moves this object sideways by a fixed step on every physics tick. TurnDirection reverses the
 * direction and steps one unit down. A half-second cooldown, counted down in FixedUpdate, stops
 * repeated calls from flipping the direction straight back.
 */
using UnityEngine;

public class WaveMover : MonoBehaviour {
	private float moveDownTimer = 0;
	public float moveAfterTimeDown = 5;
	public float moveSideSpeed = 1;
	private int moveSideDirection = 1;
	public GameObject Spawnpoint;

	private float waittimer = 0;

	// Use this for initialization
	void Start () {
		refreshMoveDownTimer();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		sideMoveHandler();

		if(waittimer > 0)
			waittimer -= Time.deltaTime;
	}

	void downMoveHandler() 
	{
		if(moveDownTimer < Time.time)
		{
			transform.Translate(new Vector2(0,-1));
			refreshMoveDownTimer();
		}
	}

	void sideMoveHandler()
	{
		// Translate works in local space by default, and the step is per tick, not per second.
		transform.Translate(new Vector2(moveSideDirection * moveSideSpeed, 0));
	}

	void refreshMoveDownTimer()
	{
		moveDownTimer = Time.time + moveAfterTimeDown;
	}

	void refreshSideDownTimer()
	{
		moveDownTimer = Time.time + moveAfterTimeDown;
	}

	void TurnDirection()
	{		
		if(waittimer <= 0)
		{
			moveSideDirection *= -1;
			transform.Translate(new Vector2(0,-1));			
			waittimer = 0.5f;
		}
	}	
}
