using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchStartShootTests {
	/// <summary>
	/// With no settings, both sound flags are saved as 1 and music plays. With soundOn=0 and
	/// musicOn=0, no sound line is printed, and highscore=120 shows as the best score.
	/// </summary>
	[Fact]
	public void LaunchReadsSettingsAndLaysTheStartingWorlds() {
		string output = Play.Start();
		Assert.Contains("sound music", output);
		Assert.Equal(1, PlayerPrefs.GetInt("soundOn"));
		Assert.Equal(1, PlayerPrefs.GetInt("musicOn"));
		Assert.Equal("60", Play.Text("numberOfBallsText"));
		Assert.Equal("0", Play.Text("HighScoreBesttext"));
		Assert.Equal(3, Play.Main.freeWorldsEasy.Count);
		Assert.Single(Play.Main.doorWorld);
		Assert.Equal(3, Play.Main.ballPool.Count);
		Transform obstacle = Play.Find("EasyWorld1/o1").transform.GetChild(0);
		Assert.Equal("drzac1", obstacle.GetChild(0).FindChild("drzaci").GetChild(0).GetComponent<MeshFilter>().mesh.name);

		Assert.DoesNotContain("sound", Play.Start(false, "soundOn=0", "musicOn=0", "highscore=120"));
		Assert.False(SoundManager.soundOn);
		Assert.Equal("120", Play.Text("HighScoreBesttext"));
	}

	/// <summary>
	/// A click on the centre starts the run. After 60 frames the speed is 7.8, and the distance
	/// text keeps growing.
	/// </summary>
	[Fact]
	public void StartButtonSendsThePlayerToTheFirstWorld() {
		Play.Start();
		string pressed = Play.Run("frames 1", "click 400 240");
		Assert.Contains("sound soundClick", pressed);
		Assert.Contains("animation StartButton Start odlazi", pressed);
		Assert.False(Play.Find("quitButton").renderer.enabled);
		Assert.Equal(new Vector3(1, 1, 1).ToString(), Play.Find("StartButton").transform.localScale.ToString());
		Play.Run("frames 60");
		Assert.Equal(7.8f, Play.Main.playerSpeed, 3);
		Assert.True(Play.Find("buttonPause").collider.enabled);
		float distance = float.Parse(Play.Text("HighScoreText"));
		Play.Run("frames 60");
		Assert.True(float.Parse(Play.Text("HighScoreText")) > distance);
	}

	/// <summary>
	/// No ball is thrown before the start. After it, the last pooled ball flies forward and left,
	/// because x 200 is left of 400. It returns to the pool 332 frames later.
	/// </summary>
	[Fact]
	public void AClickOnEmptyScreenThrowsAPooledBall() {
		Play.Start();
		Assert.DoesNotContain("soundFire", Play.Run("click 200 200"));
		Play.StartRun();
		GameObject ball = Play.Main.ballPool.Last();
		Assert.Contains("sound soundFire", Play.Run("click 200 200"));
		Assert.Equal("59", Play.Text("numberOfBallsText"));
		Assert.False(ball.rigidbody.isKinematic);
		Assert.True(ball.rigidbody.velocity.z > 10f && ball.rigidbody.velocity.x < 0f);
		Assert.NotEqual(0f, ball.rigidbody.angularVelocity.magnitude);
		Assert.Contains("animation Sphere Lopta nestaje", Play.Run("frames 301"));
		Play.Run("frames 31");
		Assert.Equal("balls", ball.transform.parent.name);
		Assert.Contains(ball, Play.Main.ballPool);
	}

	/// <summary>
	/// Two touches and a click use all three pooled balls, taking the count from 60 to 57. The next
	/// click finds the pool empty and makes a fourth ball, leaving 56.
	/// </summary>
	[Fact]
	public void TheEmptyPoolMakesANewBallAndTwoFingersThrowTwo() {
		Play.Start();
		Play.StartRun();
		Play.Run("touch 100 100 700 100", "click 400 400");
		Assert.Empty(Play.Main.ballPool);
		Assert.Equal("57", Play.Text("numberOfBallsText"));
		Play.Run("click 400 400");
		Assert.Equal("56", Play.Text("numberOfBallsText"));
		BallScript[] thrown = Object.FindObjectsOfType<BallScript>();
		Assert.Equal(4, thrown.Length);
		Assert.All(thrown, b => Assert.True(b.rigidbody.velocity.z > 10f));
	}
}
