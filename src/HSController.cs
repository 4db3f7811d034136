using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System;

/// <summary>
/// weburl must end so that "addscore.php" and "display.php" append cleanly, e.g. with a trailing
/// "/". URLs are built once in Awake, before any Start can ask for the list.
/// </summary>
public class HSController : MonoBehaviour 
{
	public string weburl = string.Empty;
	
	// Remember to use a strong secret key here!  If someone gets this, they could submit whatever scores
	// they want!
	string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server
	
	string addScoreURL;
	string highscoreURL;
	string[,] scorelist;
	
	bool isLoaded;
	bool isPosting;
	
	// Use this for initialization
	void Awake () 
	{
		addScoreURL = weburl+"addscore.php?"; //be sure to add a ? to your url
	    highscoreURL = weburl+"display.php";
	}

	// remember to use StartCoroutine when calling this function!
	IEnumerator PostScores(string name, int score)
	{
		//This connects to a server side script that will add the name and score.
		// Supply it with a string representing the players name and the players score.
		string hash = Md5Sum(name + score + secretKey);
		// The hash covers name, score and key concatenated in that order, so the receiving script
		// can only match it by hashing the same string.
		string post_url = addScoreURL + "name=" +
				WWW.EscapeURL(name) +
				"&score=" + score + 
				"&hash=" + hash;
	
		// Post the URL to the site and create a download object to get the result.
		isPosting = true;
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done
		isPosting = false;
		
		if(hs_post.error != null)
		{
			   print("There was an error posting the high score: " + hs_post.error);
		} else {
				print("Result: "+hs_post.text);
		}
	}  
	
	// Get the scores from the server.
	// remember to use StartCoroutine when calling this function!
	public IEnumerator GetScores()
	{
		// Cleared first so ScoreListLoaded reports false while a request runs, and stays false if
		// it fails.
		isLoaded = false;
		// A score still being posted is waited for, so the list holds it.
		while(isPosting) yield return null;
		
		WWW hs_get = new WWW(highscoreURL);
		yield return hs_get;
		
		if(hs_get.error != null)
		{
			print("There was an error getting the high score: " + hs_get.error +" : "+hs_get.url);
		} else 
		{	
		
			print ("Score reicived: " + hs_get.text);
			
			parseToArray(hs_get.text);
			
			isLoaded = true;
		} 
	}
	
	//Hash something
	string Md5Sum(string strToEncrypt)
	{
			System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
			byte[] bytes = ue.GetBytes(strToEncrypt);
 
			// hash bytes
			System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			byte[] hashBytes = md5.ComputeHash(bytes);
 
			// Convert the hash bytes to a string (base 16)
			string hashString = "";
 
			for (int i = 0; i < hashBytes.Length; i++)
			{
			// Two lowercase hex digits per byte, e.g. 0x0a becomes "0a"; 16 MD5 bytes give 32
			// characters.
			hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
			}
 
			return hashString.PadLeft(32, '0');
	}
	
	void parseToArray(string webstring)
	{
		// Expects "name:score;name:score;". The piece after the last ';' is never stored, leaving
		// one spare row, and a piece without ':' throws.
		string[] scores = webstring.Split(';');
		
		scorelist = new string[scores.Length,2];
		
		for(int i = 0; i < scores.Length-1; i++)
		{
			string[] s = scores[i].Split(':');
			scorelist[i,0] = s[0];
			scorelist[i,1] = s[1];
			print( string.Format("Rank: {0}, Name: {1}, Score: {2}",i,scorelist[i,0],scorelist[i,1])); 
		}
		
		
	}
	
	public void ReceiveList()
	{
		StartCoroutine(GetScores());
	}
	
	public string[,] GetScorelist()
	{
		return scorelist;
	}
	
	public void AddScore(string name, int score)
	{
		StartCoroutine(PostScores(name, score));
	}
	
	public bool ScoreListLoaded()
	{
		return isLoaded;
	}
}
