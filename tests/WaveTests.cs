/*
 * Checks the enemy wave and the mother-ship spawner by counting frames. Rows are counted as
 * children divided by four.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WaveTests
{
	[Fact]
	public void AWaveTurnsAndStepsDownAtAWallAndGrowsARowEachNewWave()
	{
		Play.StartGame();
		WavePrefabSpawner wave = Play.Find<WavePrefabSpawner>();
		Assert.Equal(4, wave.transform.childCount);
		Vector3 start = wave.transform.position;
		Engine.Run(100);
		Vector3 turned = wave.transform.position;
		// Within 100 frames the wave reaches a wall and steps down one unit. Five frames later it
		// has reversed to the left.
		Assert.Equal(start.y - 1, turned.y, 3);
		Engine.Run(5);
		Assert.True(wave.transform.position.x < turned.x);

		List<int> rows = new List<int>();
		for (int i = 0; i < 4; i++)
		{
			// Destroying every enemy ends the wave. Two frames later the next wave has two, three,
			// then four rows, and it stays at four.
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(enemy);
			Engine.Run(2);
			rows.Add(wave.transform.childCount / 4);
		}
		Assert.Equal(new[] { 2, 3, 4, 4 }, rows);
	}

	[Fact]
	public void TheSpawnerSendsMotherShipsInBatches()
	{
		Play.StartGame(true);
		// Measured from the start, no mother ship exists at frame 380, one by 420 and two by 495.
		// None is left at 1250, and a new one appears by 1500.
		Engine.Run(380);
		Assert.Empty(Play.All<ShipMotherSmall>());
		Engine.Run(40);
		Assert.Single(Play.All<ShipMotherSmall>());
		Engine.Run(75);
		Assert.Equal(2, Play.All<ShipMotherSmall>().Length);
		Engine.Run(755);
		Assert.Empty(Play.All<ShipMotherSmall>());
		Engine.Run(250);
		Assert.Single(Play.All<ShipMotherSmall>());
	}

	[Fact]
	public void AMotherShipFiresThreeGunsDriftsAndLeavesAfterTenSeconds()
	{
		Play.StartGame(true);
		Engine.Run(420);
		ShipMotherSmall mother = Play.Find<ShipMotherSmall>();
		// With the wave off, the three bullets aimed at the player come from the mother ship's
		// three guns.
		Assert.Equal(3, Play.Bullets("Player").Length);
		float x = mother.transform.position.x;
		Engine.Run(300);
		Assert.True(mother.transform.position.x > x + 3);
		Engine.Run(200);
		Assert.False(mother);
	}
}
