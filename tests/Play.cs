using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game the way example/ does, on fresh player prefs, and plays it.</summary>
static class Play
{
	static HighscoreServer server;

	public static void Start(string weburl = null)
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Input.axes.Clear();
		TouchScreenKeyboard.last = null;
		UnityEngine.Random.seed = 7;
		Program.Start(weburl ?? (server ?? (server = new HighscoreServer())).url);
	}

	/// <summary>Starts and presses Start Game; with quiet, the enemy wave is switched off first.</summary>
	public static void StartGame(bool quiet = false)
	{
		Start();
		if (quiet) Find<WavePrefabSpawner>().gameObject.SetActive(false);
		Program.Command("press Start Game");
	}

	public static T[] All<T>() where T : Component
	{
		return Engine.objects.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	public static T Find<T>() where T : Component { return All<T>().FirstOrDefault(); }

	public static ShipPlayer Player { get { return Find<ShipPlayer>(); } }
	public static GameObject PlayerBullet { get { return Player.frontgun.bulletPrefab; } }
	public static GameObject EnemyBullet { get { return Find<WavePrefabSpawner>().enemyPrefab.GetComponent<ShipEnemySmall>().frontgun.bulletPrefab; } }

	public static Bullet[] Bullets(string targetTag) { return All<Bullet>().Where(b => b.targetTag == targetTag).ToArray(); }

	/// <summary>A bullet of the kind that is aimed at target's tag, fired onto target.</summary>
	public static void Shoot(ShipBase target, GameObject bulletPrefab)
	{
		UnityEngine.Object.Instantiate(bulletPrefab, target.transform.position, Quaternion.identity);
		Engine.Run(1);
	}

	/// <summary>An enemy of the wave's kind flies into the player; time runs until it stands still.</summary>
	public static void GameOver()
	{
		UnityEngine.Object.Instantiate(Find<WavePrefabSpawner>().enemyPrefab, Player.transform.position, Quaternion.identity);
		Engine.Run(300);
	}

	/// <summary>What the game printed while action ran.</summary>
	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
