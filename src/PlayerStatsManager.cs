/*
 * Creates the shared PlayerStats once and keeps it in a static field so later Awakes reuse it.
 * Every Awake zeros the score and reloads highscore and galaxypoints from PlayerPrefs.
 */
using UnityEngine;

public class PlayerStatsManager : MonoBehaviour 
{
	
	
	public static PlayerStats playerstats;
	
	public int score;
	public int highscore;
	public int galaxypoints;
	
	void Awake ()
	{
		if(playerstats == null)
		{
			playerstats = ScriptableObject.CreateInstance(typeof(PlayerStats)) as PlayerStats;
		}
		
		playerstats.Reset();
		LoadSave();
	}
	
	//load save file for highscore etc.
	void LoadSave () 
	{
		highscore = PlayerPrefs.GetInt("highscore");
		galaxypoints = PlayerPrefs.GetInt("galaxypoints");
		
		playerstats.SetStat("highscore",highscore);
		playerstats.SetStat("galaxypoints",galaxypoints);
		
	}
}
