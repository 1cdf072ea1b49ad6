/*
 * Covers pause, game over, restart and quit, pressing the on-screen buttons at their screen
 * points. LoseTheLastBall sets the static ball count to 1, so a single throw ends the game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseGameOverTests {
	/// <summary>
	/// Pause is near the top right of the 800 x 480 screen. The menu's resume, restart and quit
	/// buttons sit one above another at x 64.
	/// </summary>
	const string pause = "click 752 432", resume = "click 64 312", restart = "click 64 240", quit = "click 64 168";

	// Throws the last ball and runs until the game-over screen is up.
	static string LoseTheLastBall() {
		MainClass.ballCount = 1;
		return Play.Run("click 200 200", "frames 300");
	}

	[Fact]
	public void PauseStopsTimeAndResumeBringsItBack() {
		Play.Start();
		Play.StartRun();
		Assert.Contains("animation buttonPause Pauza pretisnuta", Play.Run("key Escape", "frames 25"));
		Assert.Equal(0f, Time.timeScale);
		float z = Play.Main.transform.position.z;
		Assert.DoesNotContain("soundFire", Play.Run("frames 10", "click 200 200"));
		Assert.Equal(z, Play.Main.transform.position.z);
		Play.Run("key Escape", "frames 12");
		Assert.True(Time.timeScale >= 1f);
		Play.Run(pause, "frames 25", resume, "frames 12");
		Assert.True(Time.timeScale >= 1f && Play.Main.transform.position.z > z);
		Assert.Contains("activity ShowAdExit", Play.Run(pause, "frames 25", quit));
		Play.Run(restart, "frames 400");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("60", Play.Text("numberOfBallsText"));
		Assert.True(float.Parse(Play.Text("HighScoreText")) < 30f);
	}

	[Fact]
	public void TheLastBallEndsTheGameAndSavesABetterScore() {
		Play.Start();
		Play.StartRun();
		Play.Run("frames 300");
		string output = LoseTheLastBall();
		Assert.Contains("sound soundGameOver", output);
		Assert.Contains("activity ShowAd", output);
		Assert.Equal(0f, Play.Main.playerSpeed);
		Assert.False(Play.Find("buttonPause").collider.enabled);
		int score = PlayerPrefs.GetInt("highscore");
		Assert.True(score > 40);
		Assert.Equal(score.ToString(), Play.Text("HighScoreBesttext"));
		Assert.Equal(score.ToString(), Play.Text("HighScoreGameOVerText"));
		Assert.True(Play.Find("HighScoreGameOVerText").renderer.enabled);
		Assert.DoesNotContain("soundFire", Play.Run("click 200 200"));
		Assert.True(Play.Find("StartButton").collider.enabled && Play.Find("quitButton").renderer.enabled);
		Assert.Contains("activity ShowAdExit", Play.Run("key Escape"));

		Play.Start(false, "highscore=5000");
		Play.StartRun();
		LoseTheLastBall();
		Assert.Equal(5000, PlayerPrefs.GetInt("highscore"));
		Assert.Equal("5000", Play.Text("HighScoreBesttext"));
	}

	[Fact]
	public void StartAfterGameOverLaysTheWorldsAgain() {
		Play.Start();
		Play.StartRun();
		Play.Run("trigger PlayerHolder DoorWorld1/gate");
		for (int i = 0; i < 10; i++)
			Play.Call(Play.Main, "RandomWorld", 0);
		LoseTheLastBall();
		GameObject oldObstacle = Play.Find("EasyWorld1/o1/Glass(Clone)");
		Play.Run("click 300 300", "click 400 240", "frames 300");
		Assert.Equal(Color.white, RenderSettings.fogColor);
		Assert.True(oldObstacle == null);
		MainClass main = Play.Main;
		Assert.Equal(TypeOfWorld.DoorWorld, main.currentWorld.tipSveta);
		WorldSetScript w = main.currentWorld.nextWorld;
		for (int i = 0; i < 3; i++, w = w.nextWorld) {
			Assert.Equal(TypeOfWorld.RegularWorldEasy, w.tipSveta);
			Assert.Equal(2, w.obsticlePositions.Count(p => p.childCount == 1));
		}
		Assert.Equal(main.LastWorld, main.currentWorld.nextWorld.nextWorld.nextWorld);
		Assert.Equal(0, Play.Call(main, "RandomWorld", 0));
		Assert.Equal("60", Play.Text("numberOfBallsText"));
		Assert.Equal(7.8f, main.playerSpeed, 3);
		Assert.True(float.Parse(Play.Text("HighScoreText")) < 15f);
		Assert.Contains("soundFire", Play.Run("click 200 200"));
	}

	[Fact]
	public void QuitAsksTheActivityForTheExitAd() {
		Play.Start();
		Assert.Contains("activity ShowAdExit", Play.Run("click 400 96"));
		Assert.Contains("activity ShowAdExit", Play.Run("key Escape"));
	}
}
