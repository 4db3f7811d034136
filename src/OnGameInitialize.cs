/*
 * Freezes time and puts the game into the menu state when the scene starts.
 */
using UnityEngine;

public class OnGameInitialize : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
		Time.timeScale = 0f;

		GamestatsManager.Instance.currentstate = GamestatsManager.GameState.Menu;
	}
	
}
