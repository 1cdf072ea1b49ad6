/*
 * Covers the gameplay rules: glass and bonus breaking, crashes, world streaming, world and
 * obstacle schedules, gates, door switches and the thrower. A collide command names two scene
 * paths followed by a velocity. A trigger command names the trigger's object, then the object
 * entering it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {
	const string glass = "EasyWorld1/o1/Glass(Clone)/glass";

	/// <summary>
	/// A piece that comes loose loses its parent, so its path becomes its bare name. Piece looks
	/// under the glass first and then at the top level.
	/// </summary>
	static GameObject Piece(string name) { return Play.Find(glass + "/" + name) ?? Play.Find(name); }
	static bool Loose(string name) { return Piece(name).transform.parent == null; }

	[Fact]
	public void AFastBallBreaksGlassAndTheCutOffPiecesFall() {
		Play.Start();
		Play.StartRun();
		GameObject part = Play.Find(glass), ball = Play.Find("Sphere"), piece = Piece("g2");
		string output = Play.Run("collide " + glass + "/g2 Sphere 0 0 30");
		Assert.Contains("particles particles 10", output);
		Assert.Contains("sound zvuk", output);
		Assert.False(part.renderer.enabled);
		Assert.True(part.transform.GetChild(3).renderer.enabled);
		Assert.Equal(12f, ball.rigidbody.velocity.z, 3);
		Assert.True(Loose("g2") && Loose("g5"));
		Assert.False(Loose("g1") || Loose("g3") || Loose("g4"));
		Play.Run("frames 601");
		Assert.True(piece == null && part != null);
		Play.Run("frames 300");
		Assert.True(part == null);
	}

	[Fact]
	public void GlassBreaksOnlyAboveTwentyFiveTimesItsMassOrByLayerTwelve() {
		Play.Start();
		Piece("g2").rigidbody.mass = 2f;
		Assert.DoesNotContain("particles", Play.Run("collide " + glass + "/g2 Sphere 0 0 49.9"));
		Assert.Contains("particles", Play.Run("collide " + glass + "/g2 Sphere 0 0 50.1"));
		Assert.Contains("sound zvuk", Play.Run("collide " + glass + "/g3 Wall 0 0 1"));
		Assert.True(Loose("g3"));
		Play.Run("collide Throwable Wall 0 0 1");
		Assert.True(Loose("t1") && Loose("t2"));
		Assert.Contains("sound Sphere", Play.Run("collide Sphere Wall 0 0 3.4"));
		Assert.DoesNotContain("sound", Play.Run("collide Sphere Wall 0 0 3.2"));
	}

	[Fact]
	public void ARingOfPiecesWithNoRootFalls() {
		Play.Start();
		ChildBreakScript[] pieces = Play.Find(glass).transform.GetComponentsInChildren<ChildBreakScript>();
		foreach (ChildBreakScript piece in pieces)
			piece.isRoot = false;
		pieces[0].neighbourList = new[] { pieces[1], pieces[2] };
		pieces[2].neighbourList = new[] { pieces[0], pieces[1], pieces[3] };
		pieces[3].neighbourList = new[] { pieces[2], pieces[0] };
		Play.Run("collide " + glass + "/g2 Sphere 0 0 30");
		Assert.All(pieces, p => Assert.Null(p.transform.parent));
	}

	[Fact]
	public void BreakingTheBonusAddsFiveBallsAndAnUnbrokenOneIsReused() {
		Play.Start();
		Assert.All(new[] { 1, 2, 3 }, i => Assert.Single(Play.Find("EasyWorld" + i).GetComponent<WorldSetScript>().bonusPositions, b => b.childCount == 1));
		GameObject kept = Play.Find("EasyWorld1/b1/Bonus(Clone)") ?? Play.Find("EasyWorld1/b2/Bonus(Clone)");
		float laidAt = kept.transform.position.z;
		string output = Play.Run("collide EasyWorld2/b1/Bonus(Clone)/bonusGlass/b2 Sphere 0 0 30", "collide EasyWorld2/b2/Bonus(Clone)/bonusGlass/b2 Sphere 0 0 30");
		Assert.Contains("animation snop Snop prestaje", output);
		Assert.Contains("sound soundAddBalls", output);
		Assert.Contains("particles bonusParticles 1", output);
		Assert.Equal("65", Play.Text("numberOfBallsText"));
		Play.StartRun();
		Play.Run("frames 1000");
		Assert.True(kept.transform.position.z > laidAt + 100f);
		Assert.Contains(kept.transform.parent, kept.transform.parent.parent.GetComponent<WorldSetScript>().bonusPositions);
	}

	[Fact]
	public void CrashesCostTenBallsOncePerCooldown() {
		Play.Start();
		Play.StartRun();
		GameObject piece = Play.Find("EasyWorld2/o1/Glass(Clone)/glass/g3");
		string output = Play.Run("trigger PlayerHolder EasyWorld2/o1/Glass(Clone)/glass/g3", "trigger PlayerHolder EasyWorld2/o2/Glass(Clone)/glass/g3");
		Assert.Contains("sound soundUdarac", output);
		Assert.Contains("animation Main Camera Kamera trese", output);
		Assert.Contains("particles hitParticles 1", output);
		Assert.Equal("50", Play.Text("numberOfBallsText"));
		Assert.Equal(new Vector3(0, 3, 10).ToString(), piece.rigidbody.velocity.ToString());
		Assert.Null(piece.transform.parent);
		Play.Run("frames 50", "trigger PlayerHolder Throwable");
		Assert.Equal("40", Play.Text("numberOfBallsText"));
		GameObject debris = (GameObject)Object.Instantiate(Play.Main.obsticles[1].obsticle);
		MainClass.ballCount = 5;
		Play.Run("frames 50", "trigger PlayerHolder Debris(Clone)/debris/d1");
		Assert.Equal(0, MainClass.ballCount);
	}

	[Fact]
	public void WorldsStreamAndEveryTenthIsADoorWorld() {
		Play.Start();
		Play.StartRun();
		MainClass main = Play.Main;
		Play.Run("frames 3400");
		Assert.Equal(11, Play.Field<int>(main, "numberOfWorldsPassed"));
		Assert.Equal(8f, main.playerSpeed, 3);
		Assert.Equal("Doors1(Clone)", Play.Find("helpHolder").transform.GetChild(0).name);
		Assert.DoesNotContain(Object.FindObjectsOfType<ParentBreakScript>(), p => p.tipPrepreke != TypeOfObstical.Add3 && p.realParent.transform.position.z + 10 < main.transform.position.z - 1);
		Assert.Contains(Object.FindObjectsOfType<ParentBreakScript>(), p => main.bonusStuff.Contains(p.realParent));
		int doorWorlds = 0;
		for (WorldSetScript w = main.currentWorld; w != main.LastWorld; w = w.nextWorld) {
			Assert.False(w.free);
			doorWorlds += w.tipSveta == TypeOfWorld.DoorWorld ? 1 : 0;
		}
		Assert.Equal(1, doorWorlds);
	}

	[Fact]
	public void LevelsDrawWorldsByTheirSchedule() {
		Play.Start();
		int[] level1 = Enumerable.Range(0, 10).Select(i => (int)Play.Call(Play.Main, "RandomWorld", 1)).ToArray();
		Assert.Equal(9, level1.Count(k => k == 0));
		Assert.Equal(1, level1.Count(k => k == 1));
		Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(0, Play.Call(Play.Main, "RandomWorld", 0)));
		Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(2, Play.Call(Play.Main, "RandomWorld", 19)));
	}

	[Fact]
	public void ObstaclesAreDrawnByTheWorldsWeights() {
		Play.Start();
		int[] easy = Enumerable.Range(0, 300).Select(i => (int)Play.Call(Play.Main, "RandomObsticle", Play.Find("EasyWorld4").GetComponent<WorldSetScript>())).ToArray();
		int[] hard = Enumerable.Range(0, 300).Select(i => (int)Play.Call(Play.Main, "RandomObsticle", Play.Find("HardWorld1").GetComponent<WorldSetScript>())).ToArray();
		Assert.All(easy, k => Assert.Equal(0, k));
		Assert.InRange(hard.Count(k => k == 1), 150, 250);
	}

	[Fact]
	public void PassingAGateChangesTheColoursAndShowsTheDoorsLeft() {
		Play.Start();
		Assert.Contains("sound soundNewStage", Play.Run("trigger PlayerHolder DoorWorld1/gate"));
		Assert.Equal("20", Play.Text("GateText"));
		Play.SetField(Play.Main, "doorBrojac", 2);
		Assert.Contains("animation GateTextHolder", Play.Run("trigger PlayerHolder DoorWorld1/gate"));
		Assert.Equal("18", Play.Text("GateText"));
		Assert.Equal(Play.Main.bojeMagle[2], RenderSettings.fogColor);
		Assert.Equal(Play.Main.bojeMagle[2], Camera.main.backgroundColor);
		Play.SetField(Play.Main, "doorBrojac", 21);
		Play.Run("trigger PlayerHolder DoorWorld1/gate");
		Assert.Contains(Play.Text("GateText"), new[] { "42", "9000+", "666" });
	}

	[Fact]
	public void DoorsOpenWhenEverySwitchIsHitAndTheGateIsReached() {
		foreach (bool gateFirst in new[] { false, true }) {
			Play.Start();
			Object.Instantiate(Play.Main.doors[0]);
			if (gateFirst)
				Play.Run("trigger PlayerHolder DoorWorld1/gate");
			string output = Play.Run("frames 1", "collide Doors1(Clone)/switch1 Sphere 0 0 20", "collide Doors1(Clone)/switch1 Sphere 0 0 20");
			Assert.Single(output.Split('\n'), l => l == "sound switch1");
			Assert.Equal("prekidac pritisnut", Play.Find("Doors1(Clone)/switch1").GetComponent<MeshFilter>().mesh.name);
			Assert.Equal(gateFirst, Play.Run("collide Doors1(Clone)/switch2 Sphere 0 0 20").Contains("animation door1"));
			Assert.Equal(!gateFirst, Play.Run("trigger PlayerHolder DoorWorld1/gate").Contains("animation door2"));
		}
	}

	[Fact]
	public void TheThrowerThrowsItsObjectAtThePlayer() {
		Play.Start();
		Play.Run("frames 1", "trigger Thrower/zone \"Main Camera\"", "frames 1");
		Rigidbody body = Play.Find("Throwable").rigidbody;
		Assert.False(body.isKinematic);
		Assert.Null(body.transform.parent);
		Vector3 toPlayer = (Camera.main.transform.position - body.transform.position).normalized;
		Assert.Equal(1f, (body.velocity.normalized.x * toPlayer.x + body.velocity.normalized.y * toPlayer.y + body.velocity.normalized.z * toPlayer.z), 2);
	}
}
