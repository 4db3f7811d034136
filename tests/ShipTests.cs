/*
 * Plays combat through the Play helpers and counts frames with Engine.Run to check fire rates,
 * turret aim, shield and health damage, death events, score stats, the status bars and Util.
 * Bonuses are switched on through reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShipTests
{
	static void ActivateBonus(string bonus)
	{
		// The name must match a private instance field of ShipPlayer exactly, otherwise GetField
		// returns null and the call throws.
		FieldInfo field = typeof(ShipPlayer).GetField(bonus, BindingFlags.NonPublic | BindingFlags.Instance);
		((ShipPlayer.Bonus)field.GetValue(Play.Player)).ActivateBonus();
	}

	[Fact]
	public void ThePlayerFiresEvery0_3SecondsAndEvery0_1UnderTheAttackSpeedBonus()
	{
		// The wave is switched off, so every Enemy-tagged bullet comes from the player.
		Play.StartGame(true);
		Program.Command("fire on");
		Engine.Run(25);
		// The same 25-frame window holds two shots at the normal rate and five under the bonus, so
		// the two counts tell the rates apart.
		Assert.Equal(2, Play.Bullets("Enemy").Length);

		Program.Command("fire off");
		// Waiting 160 frames lets the earlier bullets disappear, so the next count starts from
		// zero.
		Engine.Run(160);
		Assert.Empty(Play.Bullets("Enemy"));
		ActivateBonus("attackspeed");
		Program.Command("fire on");
		Engine.Run(25);
		Assert.Equal(5, Play.Bullets("Enemy").Length);
	}

	[Fact]
	public void UnderTheTurretBonusTheTurretsAimAtTheNearestEnemy()
	{
		Play.StartGame();
		Engine.Run(75);
		// Over 75 frames without the bonus, and with no fire command, no player bullets appear.
		Assert.Empty(Play.Bullets("Enemy"));

		ActivateBonus("turretgun");
		Engine.Run(1);
		Assert.Equal(2, Play.Bullets("Enemy").Length);
		foreach (TurretBulletShooter turret in new[] { Play.Player.TurretLeft, Play.Player.TurretRight })
		{
			Vector3 at = turret.transform.position;
			Vector2 nearest = GameObject.FindGameObjectsWithTag("Enemy").Select(e => (Vector2)(e.transform.position - at)).OrderBy(d => d.sqrMagnitude).First();
			Vector2 up = turret.transform.up;
			// This is the cosine of the angle between the turret's up and the nearest enemy. Above
			// 0.9999 means the turret points within about 0.8 degrees of it.
			Assert.True((up.x * nearest.x + up.y * nearest.y) / Math.Sqrt(nearest.sqrMagnitude) > 0.9999);
		}
	}

	[Fact]
	public void ABulletOnAShieldedShipHalvesIntoTheShieldWhichFlashesThenRecharges()
	{
		Play.StartGame(true);
		ShipPlayer player = Play.Player;
		Play.Shoot(player, Play.EnemyBullet);
		// The shield drops from 50 to 45 while health stays at 100, and the bullet is gone.
		Assert.Equal(45, player.shield);
		Assert.Equal(100, player.health);
		Assert.Empty(Play.Bullets("Player"));
		Assert.True(player.shieldeffect.renderer.material.GetColor("_Color").a > 0.5f);

		// After 45 frames the shield has not recharged. By 80 frames it is back at 50.
		Engine.Run(45);
		Assert.Equal(45, player.shield);
		Engine.Run(35);
		Assert.Equal(50, player.shield);
	}

	[Fact]
	public void ABulletOnAnUnshieldedShipTakesHealthThenKillsItForScore()
	{
		Play.StartGame();
		ShipEnemySmall enemy = Play.Find<ShipEnemySmall>();
		GameObject died = null;
		ShipBase.OnDeathEvent heard = obj => died = obj;
		// OnDeath is static, so the listener is removed in finally to keep it from reaching other
		// tests.
		ShipBase.OnDeath += heard;
		try
		{
			Play.Shoot(enemy, Play.PlayerBullet);
			Assert.Equal(50, enemy.health);
			Play.Shoot(enemy, Play.PlayerBullet);
			Assert.Same(enemy.gameObject, died);

			// This finds another small enemy, because the first one is already gone. Clearing its
			// explosion prefab checks that death is still reported without one.
			ShipEnemySmall bare = Play.Find<ShipEnemySmall>();
			bare.explosionOnDiePrefab = null;
			bare.ApplyDamage(100);
			Assert.Same(bare.gameObject, died);
		}
		finally { ShipBase.OnDeath -= heard; }

		Assert.False(enemy);
		// Only the first enemy had an explosion, so exactly one clone exists.
		Assert.Equal(1, Engine.objects.Count(g => g.name == "explosion(Clone)"));
		Assert.Contains(Engine.objects, g => g.name == "explosionsound");
		foreach (string stat in new[] { "score", "galaxypoints", "highscore" })
			Assert.Equal(10, PlayerStatsManager.playerstats.GetStat(stat));

		// Kills every small enemy each frame, for up to 300 frames, until a line ending in "Sec"
		// appears.
		for (int i = 0; i < 300 && !Engine.screen.Any(line => line.EndsWith("Sec")); i++)
		{
			foreach (ShipEnemySmall e in Play.All<ShipEnemySmall>()) e.ApplyDamage(100);
			Engine.Run(1);
		}
		Assert.Contains(Engine.screen, line => line.EndsWith("Sec"));
	}

	[Fact]
	public void ThePlayerDiesOnContactWithAnEnemyAndTheHighscoreIsKept()
	{
		Play.StartGame();
		Play.Find<ShipEnemySmall>().ApplyDamage(100);
		UnityEngine.Object.Instantiate(Play.Find<WavePrefabSpawner>().enemyPrefab, Play.Player.transform.position, Quaternion.identity);
		Engine.Run(50);
		Assert.Equal(GamestatsManager.GameState.GameOver, GamestatsManager.Instance.currentstate);
		Assert.False(Play.Player.gameObject.activeInHierarchy);
		// Right after death, time runs slowed between 0.01 and 0.9. After 250 more frames it
		// reaches 0.
		Assert.InRange(Time.timeScale, 0.01f, 0.9f);
		Engine.Run(250);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(10, PlayerPrefs.GetInt("highscore"));

		Program.Command("press Play again");
		// The highscore stored in PlayerPrefs is read back by the PlayerStatsManager of the
		// reloaded scene.
		Assert.Equal(10, Play.Find<PlayerStatsManager>().highscore);
	}

	[Fact]
	public void AfterKillsOfDifferentWorthTheHighscoreIsTheBestScore()
	{
		Play.StartGame(true);
		// The preset 15 lies above the first kill's score, so the highscore must keep it at first.
		PlayerStatsManager.playerstats.SetStat("highscore", 15);
		ShipEnemySmall[] enemies = Play.All<ShipEnemySmall>();
		GameObject mother = (GameObject)UnityEngine.Object.Instantiate(Play.Find<ShipSpawner>().Prefab);
		// The highscore goes 15, 60, 70: first 10 stays under 15, then the mother ship adds 50,
		// then another 10.
		foreach (ShipBase ship in new ShipBase[] { enemies[0], mother.GetComponent<ShipMotherSmall>(), enemies[1] })
		{
			// The shield is zeroed so the damage goes straight to health.
			ship.shield = 0;
			ship.ApplyDamage(1000);
			Assert.Equal(Math.Max(15, PlayerStatsManager.playerstats.GetStat("score")), PlayerStatsManager.playerstats.GetStat("highscore"));
		}
		Assert.Equal(70, PlayerStatsManager.playerstats.GetStat("highscore"));
	}

	[Fact]
	public void TheBarsShowHealthAndShieldAsAShareOfTheirMaximum()
	{
		Play.StartGame(true);
		ShipPlayer player = Play.Player;
		player.health = 25;
		player.shield = 25;
		player.shieldRechargeTimer = float.MaxValue;
		Engine.Run(1);
		// The full bar is 200 wide. Health 25 of 100 gives 50, and shield 25 of 50 gives 100.
		Assert.Contains("health (x:20.00, y:80.00, width:50.00, height:12.00)", Engine.screen);
		Assert.Contains("shield (x:20.00, y:80.00, width:100.00, height:12.00)", Engine.screen);
	}

	[Fact]
	public void UtilDropsATrailingNonDigitAndScalesRectsToTheScreen()
	{
		Assert.Equal("12", Util.returnOnlyDigit("12a"));
		Assert.Equal("123", Util.returnOnlyDigit("123"));
		Screen.width = 1600;
		Screen.height = 1200;
		try
		{
			// At 1600 by 1200 every value doubles. The finally block restores the 400 by 800
			// screen the other tests assume.
			Rect r = Util.ResizeGUI(100, 50, 200, 30);
			Assert.Equal(new[] { 200f, 100f, 400f, 60f }, new[] { r.x, r.y, r.width, r.height });
		}
		finally
		{
			Screen.width = 400;
			Screen.height = 800;
		}
	}
}
