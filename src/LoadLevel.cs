/*
 * Switches at once to the scene whose build index is levelID.
 */
using UnityEngine;
public class LoadLevel : MonoBehaviour 
{
	public int levelID;
	void Start ()
	{
		Application.LoadLevel(levelID);
	}
}
