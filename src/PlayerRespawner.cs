/*
 * Only holds a reference to a player object and has no behaviour.
 */
using UnityEngine;

public class PlayerRespawner : MonoBehaviour 
{
	public GameObject playerObject;
}
