/*
 * Runs level 0 under xUnit and checks its scripts through the lines the stub scene prints and the
 * state of live objects. Each test gets a new instance, and its constructor rebuilds the level,
 * which kills whatever another test left live. It then sends later console output to a buffer and
 * steps twice, so every script has run Start. Lines counts a text in that buffer, and At fetches a
 * live object's transform by name. Lines sees only what was printed after the redirect.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, as the engine's state is static.
public class GameTests {
	StringWriter output = new StringWriter();
	
	public GameTests() {
		Scene.levels = new Action[] { Program.Level0 };
		Scene.Load(0);
		// Redirecting after Load keeps its "load level 0" line out of the buffer, so the reload
		// test counts exactly one.
		Console.SetOut(output);
		Program.Run("wait 0.04");
	}
	
	/// <summary>
	/// Split gives one more piece than there are matches: a text found twice gives 3 pieces, so the
	/// count is 2.
	/// </summary>
	int Lines(string text) { return output.ToString().Split(text).Length - 1; }
	static Transform At(string name) { return GameObject.Find(name).transform; }
	
	[Theory]
	[InlineData("launcher", "rocket(Clone)", "A")]
	[InlineData("spacecanon", "ball(Clone)", "Space")]
	public void CannonFiresAtStartAndOnItsKey(string cannon, string shot, string key) {
		Program.Run(key);
		// There are two spawns: one from the constructor's first step and one from the key.
		Assert.Equal(2, Lines("spawn " + shot));
		Assert.Equal(At(cannon).forward * 10, Scene.live.FindLast(g => g.name == shot).GetComponent<Rigidbody>().velocity);
	}
	
	[Fact]
	public void PcanonFiresABombOnAClickWithTheVelocityOnItsCore() {
		Program.Run("Mouse0");
		Assert.Equal(At("pcanon").forward * 10, At("core").GetComponent<Rigidbody>().velocity);
	}
	
	[Fact]
	public void PlayerCannonFiresATiltedScaledShotAtARandomPitchOnAClick() {
		Program.Run("Mouse0");
		// Every cannon's forward has no x part, so shots keep their cannon's x, and the player
		// cannon stands at x 0.
		Transform shot = Scene.live.Find(g => g.transform.position.x == 0 && g.GetComponent<Rigidbody>() != null).transform;
		Assert.Equal(At("player").forward * 10, shot.GetComponent<Rigidbody>().velocity);
		Assert.NotEqual(At("player").rotation, shot.rotation);
		Assert.All(new float[] { shot.localScale.x, shot.localScale.y, shot.localScale.z }, f => Assert.InRange(f, 0.6f, 1.2f));
		Assert.InRange(At("player").GetComponent<AudioSource>().pitch, 0.6f, 1.4f);
	}
	
	[Fact]
	public void PrefabCanonMaster2FiresEveryThreeSeconds() {
		Program.Run("wait 2.9");
		// Auto stands at x 2. Its start shot is the only one before 3 s, and time here is 2.94 s;
		// the step to 3.14 s brings the second.
		Assert.Equal(1, Lines("spawn cube(Clone) at (2, 0, 0)"));
		Program.Run("wait 0.2");
		Assert.Equal(2, Lines("spawn cube(Clone) at (2, 0, 0)"));
	}
	
	[Fact]
	public void RacketSpawnerTurnsItsPhoneAboutItsUpAxis() {
		Transform phone = At("phone(Clone)");
		Assert.Same(At("spawner"), phone.parent);
		Assert.InRange((phone.up + At("spawner").up * -1).magnitude, 0, 0.001f);
	}
	
	[Fact]
	public void RacketFiresBackAtTheHitSpeedNowAndThenAndLessOftenDownToAFloor() {
		PrefabCanonRacket racket = At("phone(Clone)").GetComponent<PrefabCanonRacket>();
		// Firing back is random, so the hit repeats until the phone plays, for at most 200 tries.
		for (int i = 0; i < 200 && Lines("phone(Clone) plays") == 0; i++) Program.Run("hit phone(Clone) 8");
		// The newest clone is last in Scene.live, since Clone appends to it.
		Assert.Equal(racket.transform.forward * 8, Scene.live[^1].GetComponent<Rigidbody>().velocity);
		Assert.Equal(81, racket.colChance);
		for (int i = 0; i < 300; i++) Program.Run("hit phone(Clone) 8");
		Assert.Equal(55, racket.colChance);
	}
	
	[Fact]
	public void RocketPlaysAtAPitchFromItsImpactSpeedUpToSix() {
		Program.Run("hit rocket(Clone) 11.5");
		Assert.Equal(1, Lines("rocket(Clone) plays at pitch 3.15"));
		Program.Run("hit rocket(Clone) 30");
		Assert.Equal(6, At("rocket(Clone)").GetComponent<AudioSource>().pitch, 3);
	}
	
	[Fact]
	public void HitsAtTheSpeedThresholdsDoNothing() {
		for (int i = 0; i < 100; i++) Program.Run("hit phone(Clone) 5");
		Program.Run("hit rocket(Clone) 3");
		Program.Run("hit cube(Clone) 1");
		Assert.Equal(0, Lines("(Clone) plays"));
		Assert.NotNull(At("cube(Clone)").GetComponent<StickyObjects>());
	}
	
	[Fact]
	public void CubeSticksWhereItIsHitAndSetsTheTowerHeight() {
		GameObject cube = GameObject.Find("cube(Clone)");
		Vector3 at = cube.transform.position;
		Program.Run("hit cube(Clone) 2");
		Program.Run("wait 1");
		Assert.Equal(at, cube.transform.position);
		Assert.Null(cube.GetComponent<StickyObjects>());
		Assert.Equal(1, Lines("cube(Clone) plays"));
		Assert.Equal(at.y, At("Canvas").GetComponent<UIController>().maxheight);
	}
	
	[Fact]
	public void BallSticksOnItsFirstHitToWhatItHit() {
		GameObject ball = GameObject.Find("ball(Clone)");
		Program.Run("hit ball(Clone) 0.5 cube(Clone)");
		Program.Run("hit ball(Clone) 0.5");
		Assert.Same(At("cube(Clone)").GetComponent<Rigidbody>(), ball.GetComponent<FixedJoint>().connectedBody);
		Assert.Single(ball.components.FindAll(c => c is FixedJoint));
	}
	
	[Fact]
	public void CubesAndBallsBelowTheLimitAreDestroyed() {
		Program.Run("wait 2.5");
		Assert.Equal(1, Lines("destroy cube(Clone)"));
		Assert.Equal(1, Lines("destroy ball(Clone)"));
	}
	
	[Fact]
	public void BombCoreBelowTheLimitReloadsTheLevelAndTheNewLimitIsFound() {
		Program.Run("Mouse0");
		Program.Run("wait 3");
		Assert.Equal(1, Lines("load level 0"));
		Program.Run("Mouse0");
		Program.Run("wait 0.02");
		// Load killed the first limit and built a new one, and the static field must now hold that
		// new object.
		Assert.Same(At("limit"), ResetOnDie.limit);
	}
	
	[Fact]
	public void CanvasShowsTwoIntrosThenTheScoreRoundedToThreeDecimals() {
		UIController ui = At("Canvas").GetComponent<UIController>();
		Program.Run("wait 4.9");
		Assert.Equal("intro1", ui.img.sprite.name);
		Program.Run("wait 0.2");
		Assert.Equal("intro2", ui.img.sprite.name);
		ui.maxheight = 1.22345f;
		// By about 10.14 s the image is hidden, and the score shows maxheight rounded to three
		// decimals, so 1.22345 becomes 1.223.
		Program.Run("wait 5");
		Assert.False(ui.img.enabled);
		Assert.Equal("je tower iz 1.223m tall!", ui.score.text);
	}
}
