/*
 * Each test starts the game through the Play helper, steps frames with Engine.Run, and acts
 * through Program.Command presses and typing. Results are read from Engine.screen, Engine.objects,
 * Time.timeScale and the GamestatsManager singleton. The game state is static, so every test
 * begins with Play.Start, and within a test the order of presses must follow the menus.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheGameOpensThroughLoadLevelIntoAFrozenMenuAndStartGamePlays()
	{
		Play.Start();
		// No object holding a LoadLevel component is left, so the loading scene has already been
		// left by the time the menu shows.
		Assert.DoesNotContain(Engine.objects, g => g.GetComponent<LoadLevel>() != null);
		Assert.Equal(new[] { "[Start Game]", "[Highscore list]" }, Engine.screen.Take(2));
		// A timeScale of 0 keeps the menu frozen until Start Game sets it back to 1.
		Assert.Equal(0, Time.timeScale);

		Program.Command("press Start Game");
		Assert.Equal(GamestatsManager.GameState.Playing, GamestatsManager.Instance.currentstate);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AScoreAddedAtGameOverReachesTheServerAndShowsInTheList()
	{
		// A fresh HighscoreServer is used, so the score shown afterwards can only have come from
		// this test.
		Play.Start(new HighscoreServer().url);
		Program.Command("press Start Game");
		// Killing one small enemy gives the 10 points the game-over message reports.
		Play.Find<ShipEnemySmall>().ApplyDamage(100);
		Play.GameOver();
		Assert.Contains("Nice you scored: 10", Engine.screen);

		Program.Command("press Add your Score");
		// The name contains "&", so it has to travel to the server and back unchanged to appear as
		// "Ann & Bo 10". The two frames let the post finish while its output is captured.
		string output = Play.Output(() => { Program.Command("type Ann & Bo"); Engine.Run(2); });
		Assert.Contains("Result: ok", output);
		Assert.Contains("Ann & Bo 10", Engine.screen);
	}

	[Fact]
	public void TheListLoadsWhenTheGameStartsBeforeTheHighscoreController()
	{
		Play.Start();
		// The server address is copied so the rebuilt scene talks to the same server.
		string weburl = GamestatsManager.Instance.highscoreDBManager.weburl;
		// In this scene the stats object is created before the highscores object, and the
		// controller is handed to GamestatsManager by assignment.
		Engine.scenes.Add(("reordered", () =>
		{
			GameObject stats = new GameObject("stats");
			HSController highscores = new GameObject("highscores").AddComponent<HSController>();
			highscores.weburl = weburl;
			stats.AddComponent<GamestatsManager>().highscoreDBManager = highscores;
		}));
		Application.LoadLevel("reordered");
		Engine.Run(3);
		Assert.True(GamestatsManager.Instance.highscoreDBManager.ScoreListLoaded());
	}

	[Fact]
	public void ABlankNamePostsNothing()
	{
		HighscoreServer server = new HighscoreServer();
		Play.Start(server.url);
		Program.Command("press Start Game");
		Play.GameOver();
		Program.Command("press Add your Score");
		// "type" with no text submits an empty name.
		string output = Play.Output(() => { Program.Command("type"); Engine.Run(5); });
		Assert.DoesNotContain("Result", output);
		Assert.Equal(GamestatsManager.GameState.GameOver, GamestatsManager.Instance.currentstate);
		// Besides the missing "Result" line and the unchanged state, the server's list is still
		// empty, so nothing was posted.
		Assert.Equal("", new WWW(server.url + "display.php").text);
	}

	[Fact]
	public void TheFifthGameOverAcrossPlayAgainShowsAnInterstitial()
	{
		Play.Start();
		// The interstitial counter is static and carries over from other tests, so only the
		// increase is checked.
		int shown = Chartboost.CBBinding.interstitialsShown;
		for (int i = 1; i <= 5; i++)
		{
			Program.Command("press Start Game");
			Play.GameOver();
			// The fifth game-over is not followed by Play again, which leaves four reloads.
			if (i < 5) Program.Command("press Play again");
		}
		// One on each of the four reloads, one from the count of five game-overs.
		Assert.Equal(shown + 4 + 1, Chartboost.CBBinding.interstitialsShown);
	}

	[Fact]
	public void TheListStaysLoadingAndPrintsTheErrorWhenTheServerCannotBeReached()
	{
		// Nothing listens on port 1 of the loopback address, so the request fails. Start runs
		// inside Output so that the error printed while loading is captured.
		string output = Play.Output(() => { Play.Start("http://127.0.0.1:1/"); Engine.Run(1); });
		Assert.Contains("There was an error getting the high score", output);
		Program.Command("press Highscore list");
		Engine.Run(1);
		Assert.Contains("Loading...", Engine.screen);
	}
}
