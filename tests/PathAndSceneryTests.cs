/*
 * Covers path mode, the frame-rate check that turns off Vignetting, and small scripts on props,
 * the camera, ball shadows, debris and doors.
 */
using UnityEngine;
using Xunit;

public class PathAndSceneryTests {
	[Fact]
	public void OnThePathThePlayerTurnsTowardTheTargetsAndStopsAtTheEnd() {
		Play.Start(true);
		Play.StartRun();
		Transform player = Play.Main.transform;
		Assert.Equal(0f, player.position.x);
		string output = Play.Run("frames 300");
		Assert.Contains("LEVEL: 0", output);
		Assert.True(player.position.x > 1f && player.rotation.eulerAngles.y > 8f);
		Play.Run("frames 600");
		Assert.False(Play.Main.movePlayer);
		Assert.True(Vector3.Distance(player.position, Play.Find("Target3").transform.position) < 0.1f);
		Assert.Empty(Play.Main.freeWorldsEasy);
	}

	[Fact]
	public void SlowFramesSwitchTheVignettingOff() {
		Play.Start();
		Play.Run("frames 100");
		Assert.True(Camera.main.GetComponent<Vignetting>().enabled);
		Play.Start();
		Play.Run("frames 40 0.1");
		Assert.False(Camera.main.GetComponent<Vignetting>().enabled);
	}

	[Fact]
	public void SceneryScriptsDoTheirPart() {
		Assert.Contains("animation Prop Idle", Play.Start() + Play.Run("frames 30"));
		Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
		Play.StartRun();
		Play.Run("click 200 200", "frames 10");
		foreach (BallScript ball in Object.FindObjectsOfType<BallScript>())
			Assert.Equal(90f, ball.transform.FindChild("Blob Shadow Projector").rotation.eulerAngles.x, 2);
		GameObject debris = (GameObject)Object.Instantiate(Play.Main.obsticles[1].obsticle);
		Play.Run("frames 1");
		foreach (Rigidbody piece in debris.transform.GetChild(0).GetComponentsInChildren<Rigidbody>()) {
			Assert.NotEqual(0f, piece.angularVelocity.magnitude);
			Assert.True(piece.velocity.z < 0f);
		}
		GameObject doors = (GameObject)Object.Instantiate(Play.Main.doors[0], Play.Main.transform.position, Quaternion.identity);
		Play.Run("frames 60");
		Assert.True(doors != null);
		Play.Run("frames 60");
		Assert.True(doors == null);
	}
}
