/*
 * Keeps named float stats in a dictionary with lowercased keys, so names match regardless of case.
 * AddStat adds to a stat, SetStat overwrites it, and GetStat returns 0 for unknown names. Reset
 * zeros only the score. SaveToDevice writes the highscore to PlayerPrefs as an int, dropping any
 * fraction.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStats : ScriptableObject
{
	Dictionary<string,float> stats = new Dictionary<string, float>();
	
	public void AddStat(string statname, float value)
	{
		statname = statname.ToLower();
		float t;
		
		if(stats.TryGetValue(statname, out t))
		{
			stats[statname] = t + value;
		}
		else
		{
			stats.Add(statname,value);	
		}
	}
	
	public void SetStat(string statname, float value)
	{	
		statname = statname.ToLower();
		float t;
		
		if(stats.TryGetValue(statname, out t))
		{
			stats[statname] = value;
		}
		else
		{
			stats.Add(statname,value);	
		}
	}
	
	public float GetStat(string statname)
	{
		float f = 0;
		statname = statname.ToLower();
		if(stats.TryGetValue(statname, out f))
		{
			return f;
		}
		else
			return 0;
	}
	
	public void Reset()
	{
		SetStat("score",0);
	}
	
	public void SaveToDevice()
	{
		PlayerPrefs.SetInt("highscore",(int)GetStat("highscore"));
	}
}
