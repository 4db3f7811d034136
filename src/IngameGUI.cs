/*
 * Draws the in-game GUI for the state GamestatsManager reports: menu buttons, the score with
 * health and shield bars, game-over choices, or the online highscore list. Update recomputes the
 * bar widths from the player ship every frame. "Add your Score" opens the touch keyboard. Once the
 * keyboard is done with a non-empty name, Update posts the stored highscore (not the last score),
 * requests the list and switches to the list screen.
 */
using UnityEngine;
using System;

public class IngameGUI : MonoBehaviour 
{
	public ShipPlayer playership;
	public GUISkin skin;
	public Texture2D healthTex;
	public Texture2D shieldTex;
	public Texture2D bgTex;
	
	public ShipPlayer player;
	
	private int highscorepage = 1;
	
	private TouchScreenKeyboard keyboard;
	public Rect mainRect;
	
	private float healthValue;
	private float shieldValue;

	private bool highscoreListLoaded;

	private string playername;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		calculateSize();
		
		// An empty or all-space name leaves the keyboard reference set, so this check runs again
		// every frame until a new keyboard is opened.
		if(keyboard!=null && keyboard.done)
		{
			playername = keyboard.text.Trim();
			
			if(!string.IsNullOrEmpty(playername))
			{
				
				GamestatsManager.Instance.highscoreDBManager.AddScore(playername,(int)(PlayerStatsManager.playerstats.GetStat("highscore")));
				
				keyboard = null;
				// Both requests start in the same frame; the fetch waits for the post to finish.
				GamestatsManager.Instance.highscoreDBManager.ReceiveList();
				
				GamestatsManager.Instance.ShowHighscorelist();
			}
		}
	}
	
	void calculateSize()
	{
		// Each bar's width is the fraction left times the frame width. For example, health 50 of
		// 100 in a 200-wide rect gives a width of 100.
		healthValue = player.health/player.maxHealth * mainRect.width;
		shieldValue = player.shield/player.maxShield * mainRect.width;
	}
	
	void OnGUI()
	{
		GUI.skin = skin;
		
		Util.GUISizeToScreenSizeAuto(400,800);
		
		//Menu
		if(GamestatsManager.Instance.currentstate == GamestatsManager.GameState.Menu)
		{
			OnMenuDraw();
		}
		//Play
		else if(GamestatsManager.Instance.currentstate == GamestatsManager.GameState.Playing)
		{
			OnPlayDraw();
		}
		else if(GamestatsManager.Instance.currentstate == GamestatsManager.GameState.GameOver)
		{
			OnGameOverDraw();
		}
		
		else if(GamestatsManager.Instance.currentstate == GamestatsManager.GameState.Highscorelist)
		{
			OnHighscoreListDraw();
		}
	}
	
	void OnPlayDraw()
	{
		GUILayout.Label("Score: "+PlayerStatsManager.playerstats.GetStat("score"));
		GUILayout.Label("<size=13>Highscore: "+PlayerStatsManager.playerstats.GetStat("highscore")+"</size>");
		GUILayout.Space(15);
		
		Color oldC;
		
		oldC = GUI.color;
			GUI.color = new Color(1f,1f,1f,0.7f);
		// Both bars start at the same corner at 70% opacity. The shield bar is drawn over health,
		// and the background is drawn last, on top of both.
		GUI.DrawTexture(new Rect(mainRect.x,mainRect.y,healthValue,mainRect.height),healthTex);
		GUI.DrawTexture(new Rect(mainRect.x,mainRect.y,shieldValue,mainRect.height),shieldTex);
		
		
		
		GUI.DrawTexture(new Rect(mainRect.x,mainRect.y,mainRect.width,mainRect.height),bgTex);
		
		GUI.color = oldC;
	}
	
	void OnHighscoreListDraw()
	{
		highscorepage = 1;
		GUILayout.BeginArea(new Rect(50,40,280,800));
		
		if(GamestatsManager.Instance.highscoreDBManager.ScoreListLoaded())
		{
			string[,] list = GamestatsManager.Instance.highscoreDBManager.GetScorelist();
			
			// The last row is skipped because the parser never fills it. A reply like "a:5;b:3;"
			// splits into three parts, and only rows 0 and 1 get values.
			if(list.Length>0)
			for(int i = 0; i < list.GetLength(0)-1; i++)
			{
				GUILayout.BeginHorizontal();
					GUILayout.Label(list[i,0]);
					GUILayout.FlexibleSpace();
					GUILayout.Label(list[i,1]);
				GUILayout.EndHorizontal();
			}	
		}
		else
		{
			GUILayout.Label("Loading...");
		}
		
		GUILayout.EndArea();
				
		if(GUI.Button(new Rect(100,565,200,35),"Play Again"))
		{
			// Play sets timeScale back to 1 before the reload, undoing the game-over slowdown.
			GamestatsManager.Instance.Play();
			Application.LoadLevel("ingame");
		}
	}
	
	
	void OnGameOverDraw()
	{
		GUI.Label(new Rect(100,343,300,55),"Nice you scored: "+PlayerStatsManager.playerstats.GetStat("score"));
		
		if(GUI.Button(new Rect(100,383,200,55),"Play again"))
		{
			GamestatsManager.Instance.Play();
			Application.LoadLevel("ingame");
		}
		
		if(GUI.Button(new Rect(100,450,200,35),"Highscore list"))
		{
			GamestatsManager.Instance.ShowHighscorelist();
		}
		
		if(GUI.Button(new Rect(100,500,200,35),"Add your Score"))
		{
			// Update polls this keyboard every frame until it reports done.
			keyboard = TouchScreenKeyboard.Open("playername");
		}
		
	}
	
	
	void OnMenuDraw()
	{
		if(GUI.Button(new Rect(100,383,200,55),"Start Game"))
		{
			GamestatsManager.Instance.Play();
		}
		
		if(GUI.Button(new Rect(100,450,200,35),"Highscore list"))
		{
			GamestatsManager.Instance.ShowHighscorelist();
		}
	}
}
