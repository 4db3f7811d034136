/*
 * Tracks the game's screen state and time scale, and shows Chartboost interstitial ads. Play sets
 * timeScale to 1 and Pause sets it to 0. GameOver adds one to a game-over count kept in
 * PlayerPrefs. While in the GameOver state, Update slows time to a stop. Start resets that count
 * once per launch, shows an ad and requests the highscore list. Whenever the count reaches 5,
 * Update shows another ad and sets the count back to 0.
 */
using UnityEngine;
using Chartboost;

public class GamestatsManager : MonoBehaviour 
{
	public static GamestatsManager instance;
	
	public HSController highscoreDBManager;
	
	public GameState currentstate;	
	
	static bool chartboostcounterReset;
	
	public static GamestatsManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		instance = this;
	}
	
	public void Play()
	{
		currentstate = GameState.Playing;
		Time.timeScale = 1;
	}
	
	public void Pause()
	{
		currentstate = GameState.Pause;
		Time.timeScale = 0;
	}
	
	public void ShowHighscorelist()
	{
		currentstate = GameState.Highscorelist;
	}
	
	public void GameOver()
	{
		currentstate = GameState.GameOver;
		PlayerPrefs.SetInt("chartboostcounter",PlayerPrefs.GetInt("chartboostcounter")+1);
	}
	
	void Start()
	{
		Debug.Log(highscoreDBManager);
		currentstate = GameState.Menu;
		CBBinding.init();
		CBBinding.cacheInterstitial();
		if(!CBManager.isImpressionVisible()) CBBinding.showInterstitial();
		
		// Reset once a launch, not on every load of the scene, so the count never carries over
		// between launches but adds up across "Play again".
		if(!chartboostcounterReset)
		{
			PlayerPrefs.SetInt("chartboostcounter",0);
			chartboostcounterReset = true;
		}
		
		highscoreDBManager.ReceiveList();
	}
	
	void Update()
	{
		if(instance.currentstate == GameState.GameOver)
			if(Time.timeScale > 0)
			{
				// Time.deltaTime is itself scaled, so each step gets smaller as time slows. Below
				// 0.1 the scale snaps to 0 so the slowdown actually ends.
				Time.timeScale -= Time.deltaTime*0.5f;
				if(Time.timeScale < 0.1f)Time.timeScale = 0;
			}
		
		if(PlayerPrefs.HasKey("chartboostcounter") && PlayerPrefs.GetInt("chartboostcounter") == 5)
		{
			PlayerPrefs.SetInt("chartboostcounter",0);
			if(!CBManager.isImpressionVisible()) CBBinding.showInterstitial();	
		}
	}
	
	public enum GameState
	{
		Menu,
		Playing,
		GameOver,
		Highscorelist,
		Pause,
	}
	
}
