/*
 * Asks its parent to run TurnDirection when this trigger touches a collider tagged Wall.
 */
using UnityEngine;

public class TurnMessageSender : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Wall")
		{
			transform.parent.SendMessage("TurnDirection");
		}
	}
}
